// Stand-in for UnityEngine's built-in components and assets (colliders, rigidbody, joints,
// animator, audio, sprites, layers): not the real engine; colliders are spheres, animation and
// sound are not played.
using System;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		bool sleeping;
		public void Sleep() { sleeping = true; }
		public bool IsSleeping() { return sleeping; }
	}

	public class CharacterJoint : Component { }

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		/// <summary>
		/// No animation is played; the trigger is logged.
		/// </summary>
		public void SetTrigger(string name) { Debug.Log("Animation " + name + " on " + gameObject.name); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
	}

	public class Sprite : Object { }

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		/// <summary>
		/// Unity's built-in layers; an unknown name gives -1.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
	}
}
