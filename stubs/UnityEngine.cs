// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts call, written from those calls. EngineHost at the end is the host's own part, not
// Unity API: the live scene and the frame loop that Unity itself runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// A plain stand-in: the rotation is kept as its Euler angles.
	public struct Quaternion
	{
		private Vector3 angles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { angles = new Vector3(x, y, z) };
		}

		public Vector3 eulerAngles { get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); } }

		internal static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		public override string ToString()
		{
			return eulerAngles.ToString();
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color grey { get { return new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1 }; } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int Abs(int value) { return Math.Abs(value); }

		// The shortest turn from current to target, from -180 to 180 degrees.
		public static float DeltaAngle(float current, float target)
		{
			float delta = Quaternion.Wrap(target - current);
			return delta > 180 ? delta - 360 : delta;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in memory: nothing is written to disk.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { int value; return values.TryGetValue(key, out value) ? value : 0; }
		public static void Save() { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type requiredType;

		public RequireComponent(Type requiredType) { this.requiredType = requiredType; }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// True for a live object, false for null or destroyed.
		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		public static void Destroy(Object obj, float t = 0)
		{
			EngineHost.Schedule(t, obj, () => EngineHost.Remove(obj));
		}

		// No scene loads happen here, so every object already survives them.
		public static void DontDestroyOnLoad(Object target) { }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineHost.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.objects.FirstOrDefault(obj => obj.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.requiredType) == null)
				{
					AddComponent(required.requiredType);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			EngineHost.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		private Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		// Calls the method, public or private, on each component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToList())
			{
				received |= EngineHost.Call(component, methodName, value);
			}
			if (!received)
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			EngineHost.Schedule(time, this, () => EngineHost.Call(this, methodName));
		}
	}

	// No parenting: local and world rotation are the same.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public Quaternion localRotation { get { return rotation; } }

		public void Rotate(Vector3 eulers)
		{
			Vector3 angles = rotation.eulerAngles;
			rotation = Quaternion.Euler(angles.x + eulers.x, angles.y + eulers.y, angles.z + eulers.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class Animator : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// There is no sound device here: playing makes no sound.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play() { }
	}

	/// <summary>
	/// The host's own part, not Unity API: the live scene, and the frame loop that runs it.
	/// </summary>
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Tuple<float, Object, Action>> timers = new List<Tuple<float, Object, Action>>();

		// One frame: moves time on by step, starts new components, updates all live ones, then
		// runs the Invokes and Destroys that have come due.
		public static void Frame(float step)
		{
			Time.deltaTime = step;
			Time.time += step;
			List<MonoBehaviour> live = objects.SelectMany(obj => obj.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in live.Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live.Where(behaviour => behaviour))
			{
				Call(behaviour, "Update");
			}
			foreach (Tuple<float, Object, Action> timer in timers.Where(timer => timer.Item1 <= Time.time).ToList())
			{
				timers.Remove(timer);
				if (timer.Item2)
				{
					timer.Item3();
				}
			}
		}

		// Empties the scene and drops what was scheduled, as a new scene load would.
		public static void Clear()
		{
			objects.Clear();
			timers.Clear();
		}

		internal static void Schedule(float delay, Object owner, Action action)
		{
			timers.Add(Tuple.Create(Time.time + delay, owner, action));
		}

		internal static void Remove(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				objects.Remove(gameObject);
				gameObject.components.ForEach(component => component.destroyed = true);
			}
			obj.destroyed = true;
		}

		internal static bool Call(Component component, string methodName, object value = null)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return false;
			}
			method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}
	}
}

namespace UnityEngine.UI
{
}
