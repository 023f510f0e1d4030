// Engine stand-in, not Unity: the components of UnityEngine 4.6 that the game's scripts use, holding their state
// only. Nothing is drawn, heard or simulated; a clip's length, a collider's box and a sound's end are what count.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	/// <summary>The host sets a clip's length; a clip without one plays until another is played.</summary>
	public class AnimationState
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		double startedAt;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string name)
		{
			playing = name;
			startedAt = Engine.scaledTime;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return playing == name && (this[name].length <= 0 || Engine.scaledTime - startedAt < this[name].length);
		}
	}

	/// <summary>The host sets the length; a source without a clip plays until stopped.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Sound runs in unscaled time and is silent on an inactive object.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		double startedAt;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1;

		public bool isPlaying
		{
			get { return playing && gameObject.activeInHierarchy && (clip == null || loop || Engine.realTime - startedAt < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Engine.realTime;
		}

		public void Stop() { playing = false; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	public class Camera : Behaviour { }

	public class Light : Behaviour { }

	public class Sprite : Object { }

	/// <summary>Every collider counts as an axis-aligned box at the object's position, as large as its scale.</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class CharacterController : Collider
	{
		/// <summary>Moves by the motion; nothing stands in the way.</summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	/// <summary>Drawn on the screen at its transform's x and y (0..1 of the screen) offset by the pixel inset.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset { get; set; }

		public bool HitTest(Vector3 screenPosition)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x < x + pixelInset.width && screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
		}
	}

	/// <summary>The host hands one to OnCollisionEnter, built from the collider that touched.</summary>
	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray enters within the distance;
		/// a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (GameObject go in Engine.objects)
			{
				Collider collider = go.GetComponent<Collider>();
				if (collider == null || !collider.enabled || !go.activeInHierarchy)
					continue;
				Vector3 center = go.transform.position, size = go.transform.lossyScale;
				float[] c = { center.x, center.y, center.z }, half = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					if (dir[axis] == 0)
					{
						if (Math.Abs(o[axis] - c[axis]) > half[axis])
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (c[axis] - half[axis] - o[axis]) / dir[axis], t2 = (c[axis] + half[axis] - o[axis]) / dir[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= distance && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { collider = collider, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
