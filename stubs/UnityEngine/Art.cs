// Engine stand-in: blank art placeholders (assets, animation, audio, renderer, camera).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	// Clips are blank: they have no length, so nothing is ever playing.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return false; } }
		/// <summary>
		/// Returns true for any name, since the indexer adds a state for it; Unity returns false
		/// when no clip has that name.
		/// </summary>
		public bool Play(string animation) { return this[animation] != null; }
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour { }
}
