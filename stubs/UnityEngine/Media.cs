// Plain stand-in for the Unity engine: screen elements, sound, animation, resources, settings and
// the log. Nothing is drawn and no sound device is used: a clip that starts while the volume is
// above 0 is printed by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object { }

	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	// pixelInset is the element's rectangle on the screen, in pixels.
	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;
		public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }
		public void Play()
		{
			playing = true;
			PlayClipAtPoint(clip, transform.position);
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (AudioListener.volume > 0) Console.WriteLine("sound: " + clip);
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
	}

	// There is nothing to draw: playing an animation shows nothing.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState { clip = new AnimationClip { name = name } };
				return states[name];
			}
		}
		public void Play(string animation) { }
		public void CrossFade(string animation) { }
	}

	public static class Resources
	{
		// The start registers the prefabs it has; any other path gives a blank placeholder.
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			if (!prefabs.ContainsKey(path))
			{
				prefabs[path] = new GameObject(path);
				prefabs[path].SetActive(false);
			}
			return prefabs[path];
		}
	}

	// Kept for the run; a missing key reads 0.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}
