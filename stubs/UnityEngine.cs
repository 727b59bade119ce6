// Stand-in for the Unity engine: only the members the game's scripts call, and Host, which plays the engine's part (frames, collisions, triggers, clicks).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Takes effect at once: a GameObject is deactivated, which sends OnDisable, and then
		/// flagged. Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject o && o)
				o.SetActive(false);
			obj.destroyed = true;
		}

		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal static List<(MonoBehaviour target, string method, float time, float repeatRate)> invokes = new();
		internal bool awake, started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((this, methodName, Time.time + time, repeatRate));
		public static void print(object message) => Debug.Log(message);

		internal void Send(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		/// <summary>
		/// Any string is accepted here; Unity throws for a tag the project does not define.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				// Activation sends Awake, once, and never OnEnable; Unity calls OnEnable on every
				// activation.
				if (value)
					behaviour.Wake();
				else
					behaviour.Send("OnDisable");
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf && component is MonoBehaviour behaviour)
				behaviour.Wake();
			return component;
		}

		internal MonoBehaviour[] Behaviours() => components.OfType<MonoBehaviour>().ToArray();

		internal void Send(string method, object arg)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				behaviour.Send(method, arg);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// eulerAngles keep raw sums and LookAt results, such as -144 or -26.565; Unity reports
		/// them within 0 to 360.
		/// </summary>
		public Vector3 position, localScale = Vector3.one, eulerAngles;
		/// <summary>
		/// A plain field: positions stay independent and nothing lists children, unlike Unity's
		/// hierarchy.
		/// </summary>
		public Transform parent;

		public void Rotate(Vector3 eulers) => eulerAngles += eulers;

		public void LookAt(Vector3 worldPosition)
		{
			float x = worldPosition.x - position.x, y = worldPosition.y - position.y, z = worldPosition.z - position.z;
			eulerAngles = new Vector3(-MathF.Atan2(y, MathF.Sqrt(x * x + z * z)), MathF.Atan2(x, z), 0) * (180 / MathF.PI);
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

		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Camera : Component
	{
		public int cullingMask = -1;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Rect GetScreenRect() => pixelInset;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		/// <summary>
		/// True in the press frame, comparing Input.mousePosition to the rect as is. Unity fires on
		/// release and measures GUI y from the top but mouse y from the bottom.
		/// </summary>
		public static bool Button(Rect position, string text) => Input.GetMouseButtonDown(0) && position.Contains(Input.mousePosition);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Input
	{
		internal static bool pressed;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only; Unity saves these to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new();

		public static int GetInt(string key) => prefs.GetValueOrDefault(key) as int? ?? 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			foreach (GameObject o in GameObject.scene.ToArray())
				Object.Destroy(o);
			GameObject.scene.Clear();
			MonoBehaviour.invokes.Clear();
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class AndroidJavaClass
	{
		string className;

		public AndroidJavaClass(string className) => this.className = className;

		public void CallStatic(string methodName, params object[] args) => Debug.Log($"AndroidJavaClass {className}.{methodName}({string.Join(", ", args)})");
	}

	public static class Host
	{
		static Vector3? click;

		public static void Click(float x, float y) => click = new Vector3(x, y, 0);

		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.pressed = click.HasValue;
			Input.mousePosition = click ?? Input.mousePosition;
			click = null;
			foreach (MonoBehaviour behaviour in Live())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
				behaviour.Send("Update");
			}
			for (int i; (i = MonoBehaviour.invokes.FindIndex(invoke => invoke.time <= Time.time)) >= 0;)
			{
				var invoke = MonoBehaviour.invokes[i];
				MonoBehaviour.invokes.RemoveAt(i);
				if (invoke.repeatRate > 0)
					MonoBehaviour.invokes.Add(invoke with { time = invoke.time + invoke.repeatRate });
				if (invoke.target.gameObject && invoke.target.gameObject.activeSelf)
					invoke.target.Send(invoke.method);
			}
			foreach (MonoBehaviour behaviour in Live())
				behaviour.Send("OnGUI");
			Input.pressed = false;
		}

		public static void Collide(GameObject a, GameObject b)
		{
			a.Send("OnCollisionEnter", new Collision { gameObject = b });
			b.Send("OnCollisionEnter", new Collision { gameObject = a });
		}

		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			string method = enter ? "OnTriggerEnter" : "OnTriggerExit";
			a.Send(method, new Collider { gameObject = b });
			b.Send(method, new Collider { gameObject = a });
		}

		static IEnumerable<MonoBehaviour> Live() => GameObject.scene.SelectMany(o => o.Behaviours()).ToArray().Where(behaviour => behaviour.gameObject && behaviour.gameObject.activeSelf);
	}
}
