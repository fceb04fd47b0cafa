// Stand-in for the Unity engine's plain components and helpers: TextMesh, Material, AudioSource
// and AudioClip (no sound device: Play prints the clip), WaitForSeconds, TooltipAttribute.
using System;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text;
	}

	public class Material : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] " + clip.name + (loop ? " (loop)" : ""));
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}

namespace UnityEngine.UI { }
