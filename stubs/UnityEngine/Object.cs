// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only the members the game's scripts call, run by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>Only prefabs from Resources.Load are copied: each copy is built anew from its layout.</summary>
		public static Object Instantiate(Object original)
		{
			var copy = Layout.Build(((GameObject)original).layout)[0];
			copy.name += "(Clone)";
			return copy;
		}

		public static void Destroy(Object o)
		{
			if (o != null) Engine.toDestroy.Add(o);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Runs to the first yield now; the rest is resumed by Engine when due.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		public void Invoke(string methodName, float time) => Engine.timers.Add((this, Time.time + time, null, methodName));
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		/// <summary>Set on prefabs that Resources.Load returns; these are not in the scene.</summary>
		internal string layout;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal GameObject(string name, string layout)
		{
			this.name = name;
			this.layout = layout;
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
			return c;
		}

		public void SetActive(bool value) => activeSelf = value;
	}

	/// <summary>Euler angles in degrees, applied Z, then X, then Y as in Unity; no scale.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		internal Transform parentLink;
		internal List<Transform> children = new List<Transform>();

		N.Quaternion rotation
		{
			get
			{
				var e = localEulerAngles * (MathF.PI / 180);
				var local = N.Quaternion.CreateFromYawPitchRoll(e.y, e.x, e.z);
				return parentLink == null ? local : parentLink.rotation * local;
			}
		}

		public Vector3 position
		{
			get => parentLink == null ? localPosition : parentLink.position + Vector3.Rotate(localPosition, parentLink.rotation);
			set => localPosition = parentLink == null ? value : Vector3.Rotate(value - parentLink.position, N.Quaternion.Inverse(parentLink.rotation));
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentLink;
			set
			{
				var world = position;
				parentLink?.children.Remove(this);
				parentLink = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void Rotate(Vector3 eulers) => localEulerAngles = localEulerAngles + eulers;

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = N.Quaternion.CreateFromAxisAngle(new N.Vector3(axis.x, axis.y, axis.z), angle * MathF.PI / 180);
			position = point + Vector3.Rotate(position - point, turn);
			localEulerAngles = localEulerAngles + axis * angle;
		}
	}
}
