// Stand-in for the Unity engine, not the engine: only the members that the game's scripts,
// example/ and tests/ call, so that the scripts build and run outside Unity. Engine is the host's
// side of it: the player loop and the scene list that Unity itself would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject can be kept here; a component passed in fails the cast, unlike Unity,
		/// which keeps that component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position;
		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}
	}

	public class Camera : Behaviour { }
	public class Collider : Component { }

	public class AudioSource : Behaviour
	{
		// How often Play was called, so the host can tell that a sound was heard.
		public int playCount;

		public void Play()
		{
			playCount++;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			flags[name] = value;
		}

		public bool GetBool(string name)
		{
			return flags.TryGetValue(name, out bool value) && value;
		}
	}

	public class Material : Object
	{
		public Material(string name)
		{
			this.name = name;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	/// <summary>
	/// Saved values, kept in memory for as long as the process runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public static class Mathf
	{
		public static float Sin(float f) => (float)Math.Sin(f);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green => new Color(0, 1, 0);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static Color white => new Color(1, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
		}
	}

	/// <summary>
	/// The host's side: the objects of the loaded scenes, the build list, and one frame of Unity's
	/// player loop.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float due;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		// The scenes in build order, and the host's builder that makes a loaded scene's objects.
		public static string[] buildScenes = new string[0];
		public static Action<string> buildScene;
		internal static string activeScene = "", pendingScene;

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			activeScene = "";
			pendingScene = null;
			Time.time = 0;
			Time.timeScale = 1;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			if (Advance(routine)) {
				routines.Add(routine);
			}
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Advance(Routine routine)
		{
			try {
				if (!routine.steps.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				return false;
			}
			// Any yield other than WaitForSeconds makes the routine due at once. A routine started
			// during Update therefore resumes in the same frame's routine pass, unlike Unity,
			// where yield return null waits for the next frame.
			routine.due = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				method?.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>
		/// Loads a pending scene, then runs Awake, Start, Update and the coroutines that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			if (pendingScene != null) {
				objects.RemoveAll(o => !o.kept);
				routines.RemoveAll(r => !r.owner.gameObject.kept);
				activeScene = pendingScene;
				pendingScene = null;
				buildScene?.Invoke(activeScene);
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] behaviours = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && b.gameObject.activeSelf)) {
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.awoken && b.enabled && !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			// Only the object's own flag is checked, so a script under a hidden parent still
			// updates, unlike Unity, which needs the object active in the hierarchy.
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeSelf)) {
				Send(b, "Update");
			}
			// A routine keeps running after its owner's object is hidden, unlike Unity, which
			// stops an object's coroutines when it is deactivated.
			foreach (Routine routine in routines.ToArray()) {
				if (routine.due <= Time.time && !Advance(routine)) {
					routines.Remove(routine);
				}
			}
		}
	}
}
