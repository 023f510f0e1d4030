// Engine stand-in, not Unity: scene objects, components, behaviours and transforms of UnityEngine 4.6,
// only the members the game's scripts use, keeping their state so that the scripts run under dotnet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quat = System.Numerics.Quaternion;
using Vec = System.Numerics.Vector3;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool removed;
		bool active = true;

		/// <summary>The object joins the current scene; LoadLevel takes it out again.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !removed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Deactivating stops the coroutines of every behaviour on this object and below it.</summary>
		public void SetActive(bool value)
		{
			// Unity also calls OnDisable when an object is deactivated and OnEnable when it is
			// activated; this stub calls neither.
			if (!value)
				Engine.StopCoroutinesUnder(transform);
			active = value;
		}

		/// <summary>Returns an object with this name that is active in the hierarchy, or null.</summary>
		public static GameObject Find(string name)
		{
			// Only a whole name matches here; Unity's Find also takes a path of names joined by
			// slashes.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T GetComponentInParent<T>() where T : Component
		{
			// This stub also returns components on inactive objects; Unity's GetComponentInParent
			// skips objects that are not active.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		/// <summary>Unity 4's form: the class is named by a string.</summary>
		public Component AddComponent(string className)
		{
			// Only types in the UnityEngine namespace of this assembly resolve here; Unity 4 also
			// accepts a game script's class name.
			return Attach((Component)Activator.CreateInstance(typeof(GameObject).Assembly.GetType("UnityEngine." + className, true)));
		}

		Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method (any access) on every MonoBehaviour of this object, as Unity does; an inactive
		/// object gets no message.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Engine.FindMethod(behaviour.GetType(), methodName, value);
				if (method == null)
					continue;
				received = true;
				Engine.Invoke(behaviour, method, value);
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>Engine.Step calls Awake, Start and Update on it and runs its coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; Engine.Step resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position, rotation and scale relative to the parent; children keep their order.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		internal Quat localRotation = Quat.Identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quat worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Internal here, while Unity's lossyScale is public.
		/// </summary>
		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		/// <summary>
		/// Internal and of System.Numerics type, so scripts cannot use it; Unity's rotation is a
		/// public Quaternion.
		/// </summary>
		internal Quat rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quat.Inverse(parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.TransformDirection(Vector3.Scale(parent.lossyScale, localPosition)); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Rotate(Quat.Inverse(parent.rotation), value - parent.position);
				Vector3 scale = parent.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		/// <summary>Degrees in Unity's order: z, then x, then y.</summary>
		public Vector3 eulerAngles
		{
			get { return ToEuler(rotation); }
			set { rotation = FromEuler(value); }
		}

		public Vector3 forward { get { return TransformDirection(Vector3.forward); } }
		public Vector3 up { get { return TransformDirection(Vector3.up); } }
		public Vector3 TransformDirection(Vector3 direction) { return Rotate(rotation, direction); }

		/// <summary>Turns about its own axes.</summary>
		public void Rotate(Vector3 eulers) { localRotation = localRotation * FromEuler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		/// <summary>Points forward at the target with the world up kept up.</summary>
		public void LookAt(Transform target)
		{
			Vector3 to = target.position - position;
			if (to.magnitude < 1e-6f)
				return;
			float yaw = (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(to.y / to.magnitude) * 180 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0);
		}

		static Vector3 Rotate(Quat q, Vector3 v)
		{
			Vec r = Vec.Transform(new Vec(v.x, v.y, v.z), q);
			return new Vector3(r.X, r.Y, r.Z);
		}

		static Quat FromEuler(Vector3 e)
		{
			const float rad = (float)(Math.PI / 180);
			return Quat.CreateFromAxisAngle(Vec.UnitY, e.y * rad) * Quat.CreateFromAxisAngle(Vec.UnitX, e.x * rad) * Quat.CreateFromAxisAngle(Vec.UnitZ, e.z * rad);
		}

		static Vector3 ToEuler(Quat q)
		{
			double m12 = 2 * (q.Y * q.Z - q.W * q.X), m02 = 2 * (q.X * q.Z + q.W * q.Y), m22 = 1 - 2 * (q.X * q.X + q.Y * q.Y);
			double m10 = 2 * (q.X * q.Y + q.W * q.Z), m11 = 1 - 2 * (q.X * q.X + q.Z * q.Z);
			double m20 = 2 * (q.X * q.Z - q.W * q.Y), m00 = 1 - 2 * (q.Y * q.Y + q.Z * q.Z);
			double x = Math.Asin(Math.Max(-1, Math.Min(1, -m12)));
			if (Math.Abs(m12) > 0.99999)
				return new Vector3(Degrees(x), Degrees(Math.Atan2(-m20, m00)), 0);
			return new Vector3(Degrees(x), Degrees(Math.Atan2(m02, m22)), Degrees(Math.Atan2(m10, m11)));
		}

		static float Degrees(double radians)
		{
			// Angles are rounded to three decimals here and folded into 0 to 360; Unity gives the
			// same range without rounding.
			double degrees = Math.Round(radians * 180 / Math.PI, 3) % 360;
			return (float)(degrees < 0 ? degrees + 360 : degrees);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal double resumeTime;
		internal int resumeFrame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
