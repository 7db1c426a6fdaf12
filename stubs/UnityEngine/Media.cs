// Stand-in for the game engine's animation, audio and rendering components: state only, no output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1f;
		/// <summary>The last trigger set.</summary>
		public string trigger;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name) { trigger = name; }
	}

	public class AudioClip : Object { }

	/// <summary>isPlaying runs from Play to Stop; playCount counts Play and PlayOneShot calls.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public int playCount;

		public void Play()
		{
			// isPlaying stays true until Stop, unlike Unity, where it turns false once a
			// non-looping clip ends.
			isPlaying = true;
			playCount++;
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { playCount++; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		private Material _material;
		/// <summary>
		/// The first read gives a new default Material, unlike Unity, which returns a copy of the
		/// renderer's shared material.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour
	{
		public Material material = new Material();
	}

	public enum TextureFormat
	{
		RGBA32
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Reads from the active render texture; the area must lie inside this texture.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (RenderTexture.active == null) throw new InvalidOperationException("No active render texture to read");
			if (destX + source.width > width || destY + source.height > height)
				throw new ArgumentException("Trying to read pixels out of bounds");
		}

		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object { }
}
