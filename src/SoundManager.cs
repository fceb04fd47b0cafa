using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's clips from Resources on AudioSources of this object, kept at the camera that
/// SetCamera names. Loop sounds are asked for every frame, so each starts once and afterwards only
/// takes the new volume.
/// </summary>
public class SoundManager : MonoBehaviour {

	Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();

	public void SetCamera(GameObject cam)
	{
		transform.position = cam.transform.position;
	}

	public void AddLoopSound(string name, bool loop, float volume, bool play)
	{
		if(!sounds.ContainsKey(name))
		{
			sounds[name] = NewSound(name);
			sounds[name].loop = loop;
			if(play)
			{
				sounds[name].Play();
			}
		}
		sounds[name].volume = volume;
	}

	public void AddFxSound(string name, float volume, bool loop)
	{
		if(!sounds.ContainsKey(name))
		{
			sounds[name] = NewSound(name);
		}
		sounds[name].loop = loop;
		sounds[name].volume = volume;
		sounds[name].Play();
	}

	AudioSource NewSound(string name)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load(name) as AudioClip;
		return source;
	}
}
