// Stand-in for the Unity engine's input: the host sets the mouse, the Fire1 button, keys, touches
// and device acceleration for the next frame; presses and touches last that one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		static bool fire, fireDown;
		static List<KeyCode> keysDown = new List<KeyCode>();
		static List<Touch> touches = new List<Touch>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetButton(string buttonName) => buttonName == "Fire1" && fire;
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fireDown;

		/// <summary>Host: holds or releases the mouse button (Fire1).</summary>
		public static void SetFire(bool held)
		{
			fireDown = held && !fire;
			fire = held;
		}

		public static void PressKey(KeyCode key) => keysDown.Add(key);

		public static void AddTouch(Vector2 position, TouchPhase phase) => touches.Add(new Touch { position = position, phase = phase });

		internal static void EndFrame()
		{
			fireDown = false;
			keysDown.Clear();
			touches.Clear();
		}
	}
}
