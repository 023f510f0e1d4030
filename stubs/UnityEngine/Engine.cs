// Engine stand-in, not Unity: the frame loop and coroutines, with the time, level, PlayerPrefs, input, screen
// and log statics of UnityEngine 4.6 that the game's scripts use. The host (tests, example) plays the rest of
// Unity's part: it builds a scene's objects, calls Engine.Run to step frames and sets the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>The host's entry. Each frame of the fixed step: a level load asked for, Awake for behaviours of newly active objects,
	/// Start before the first Update of each enabled one, Update, then the coroutines whose wait is over.</summary>
	public static class Engine
	{
		public const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> lifecycle = new Dictionary<string, MethodInfo>();
		static int frame;
		internal static double scaledTime, realTime;
		internal static string pendingLevel;

		/// <summary>Runs frames for this many unscaled seconds; one frame when no time is given.</summary>
		public static void Run(float seconds = step)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / step)); i > 0; i--)
				Frame();
		}

		/// <summary>Empties the scene and PlayerPrefs and puts time, input and screen back to their start.</summary>
		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Time.timeScale = 1;
			scaledTime = realTime = 0;
			pendingLevel = null;
			Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Screen.width = 800;
			Screen.height = 480;
			RenderSettings.ambientLight = Color.grey;
		}

		static void Frame()
		{
			if (pendingLevel != null)
			{
				Clear();
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
			}
			frame++;
			Time.deltaTime = step * Time.timeScale;
			scaledTime += Time.deltaTime;
			realTime += step;
			foreach (MonoBehaviour behaviour in Live())
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			foreach (MonoBehaviour behaviour in Live())
				if (behaviour.awoken && !behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in Live())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToList())
				if (!coroutine.done && frame >= coroutine.resumeFrame && scaledTime >= coroutine.resumeTime - 1e-6)
					Advance(coroutine);
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(MonoBehaviour behaviour, string methodName)
		{
			Type type = behaviour.GetType();
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!lifecycle.TryGetValue(key, out method))
				lifecycle[key] = method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				Invoke(behaviour, method, null);
		}

		/// <summary>A method of that name taking no argument, or one that accepts the value.</summary>
		internal static MethodInfo FindMethod(Type type, string methodName, object value)
		{
			for (; type != null; type = type.BaseType)
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name == methodName && (parameters.Length == 0 || (parameters.Length == 1 && value != null && parameters[0].ParameterType.IsInstanceOfType(value))))
						return method;
				}
			return null;
		}

		/// <summary>A script's exception reaches the host, so that a fault stops the run that meets it.</summary>
		internal static void Invoke(object target, MethodInfo method, object value)
		{
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		/// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits scaled seconds.</summary>
		static void Advance(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				coroutine.done = true;
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeFrame = frame + 1;
			coroutine.resumeTime = wait == null ? 0 : scaledTime + wait.seconds;
		}

		internal static void StopCoroutinesUnder(Transform top)
		{
			foreach (Coroutine coroutine in coroutines)
				for (Transform t = coroutine.owner.transform; t != null; t = t.parent)
					if (t == top)
						coroutine.done = true;
		}

		internal static void Clear()
		{
			foreach (GameObject o in objects)
				o.removed = true;
			objects.Clear();
			foreach (Coroutine coroutine in coroutines)
				coroutine.done = true;
			coroutines.Clear();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>As in Unity, the level loads at the start of the next frame: until then loadedLevelName and the
		/// scene's objects stay. That frame takes the objects out and names the new level; the host then builds its objects.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>Log lines go to the handler instead of the console.</summary>
		public static void RegisterLogCallback(LogCallback handler) { Debug.handler = handler; }
	}

	/// <summary>Kept in memory for the whole run, across LoadLevel.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>The host sets keys, mouse, touches and tilt; keys and buttons pressed count as down for one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key))
				down.Add(key);
			if (!pressed)
				held.Remove(key);
		}

		public static void SetMouseButton(int button, bool pressed)
		{
			(pressed ? buttonsDown : buttonsUp).Add(button);
		}

		internal static void EndFrame()
		{
			down.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			held.Clear();
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = Color.grey;
	}

	public static class Debug
	{
		internal static Application.LogCallback handler;

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (handler != null)
				handler(text, "", type);
			else
				Console.WriteLine(text);
		}
	}

	public enum KeyCode { Escape = 27, Space = 32, D = 100 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum LogType { Error, Assert, Warning, Log, Exception }
}
