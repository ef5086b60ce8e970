// Stand-in for the Unity engine: the sprite, animation, sound and body components the game's scripts
// use, each doing only its plain work.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public bool flipX;
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public float speed = 1;

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out var value) && value;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds the clip plays.</summary>
		public float length;
	}

	/// <summary>A source that is playing while the longest of its one-shot clips still sounds.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		internal float playing;
		public bool isPlaying { get { return playing > 0; } }

		public void PlayOneShot (AudioClip clip)
		{
			if (clip.length > playing)
				playing = clip.length;
		}
	}

	/// <summary>A body whose velocity moves its transform each frame; asleep, it stands still.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public void Sleep ()
		{
			velocity = new Vector2 (0, 0);
		}
	}

	public class Collider2D : Behaviour
	{
	}
}
