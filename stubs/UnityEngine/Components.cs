// Stand-in for the Unity 4 engine's built-in components and assets that the scripts use: sound, lights,
// particles, renderer, animation, GUI, camera and colliders. Nothing is drawn or heard: a sound prints a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name + " on " + name); }

		public void Stop() { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name); }
	}

	public sealed class Light : Behaviour { }

	public sealed class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public sealed class Renderer : Component
	{
		public Material material = new Material();
	}

	public sealed class Material
	{
		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }

		public override string ToString() { return "offset " + mainTextureOffset; }
	}

	public sealed class AnimationState
	{
		public float speed = 1;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public string playing;

		public void AddClip(string clipName) { clips[clipName] = new AnimationState(); }

		/// <summary>Null for a clip that was never added.</summary>
		public AnimationState this[string clipName] { get { AnimationState state; clips.TryGetValue(clipName, out state); return state; } }

		public void CrossFade(string clipName, float fadeLength = 0.3f) { playing = clipName; }
	}

	public sealed class GUIText : Behaviour
	{
		public string text;
	}

	public sealed class GUITexture : Behaviour { }

	public sealed class Camera : Behaviour { }

	/// <summary>A box of the given size about the object's position, not turned.</summary>
	public sealed class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y
				&& Math.Abs(d.z) * 2 < size.z + other.size.z;
		}
	}

	public sealed class CharacterController : Component
	{
		public void Move(Vector3 motion) { transform.position += motion; }
	}
}
