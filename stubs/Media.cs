// A stand-in for the Unity engine: sound, animation, materials, lights, sprites and UI only keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		/// <summary>
		/// The clips PlayOneShot was asked for, in order; no sound is made.
		/// </summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip> ();
		float startsAt = float.PositiveInfinity;

		public bool isPlaying { get { return Time.time >= startsAt; } }

		public void PlayDelayed (float delay)
		{
			startsAt = Time.time + delay;
		}

		public void PlayOneShot (AudioClip clip)
		{
			oneShots.Add (clip);
		}

		public void Stop ()
		{
			startsAt = float.PositiveInfinity;
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// How often Play was asked, and the last clip named (null for the default one).
		/// </summary>
		public int plays;
		public string lastClip;

		public bool isPlaying { get { return plays > 0; } }

		public void Play ()
		{
			Play (null);
		}

		public void Play (string animation)
		{
			plays++;
			lastClip = animation;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public Color color = Color.white;

		public void SetTextureOffset (string propertyName, Vector2 offset)
		{
			offsets [propertyName] = offset;
		}

		public Vector2 GetTextureOffset (string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue (propertyName, out offset) ? offset : new Vector2 (0, 0);
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}
}
