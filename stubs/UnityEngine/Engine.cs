// Stand-in for the Unity player's frame loop, scene loading and resources (Engine, Time,
// Application, Resources, Screen, SleepTimeout). Engine and Layout are this stand-in's own: a host
// registers scene builders, loads a scene and runs frames of 0.02 s through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<(MonoBehaviour owner, float due, IEnumerator routine, string method)> timers = new List<(MonoBehaviour, float, IEnumerator, string)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string sceneToLoad;

		/// <summary>Set by Application.Quit: the host stops.</summary>
		public static bool quit;

		public static void AddScene(string name, Action build) => scenes[name] = build;

		internal static void Load(string name) => sceneToLoad = name;

		/// <summary>Start, FixedUpdate and triggers, Update, due timers, LateUpdate, end of frame.</summary>
		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Live(false)) { b.started = true; Send(b, "Start"); }
			if (Time.timeScale > 0)
			{
				foreach (var b in Live(true)) Send(b, "FixedUpdate");
				Physics.Step();
			}
			foreach (var b in Live(true)) Send(b, "Update");
			foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(t);
				if (!t.owner || !t.owner.gameObject.activeInHierarchy) continue;
				if (t.routine != null) Resume(t.owner, t.routine);
				else Send(t.owner, t.method);
			}
			foreach (var b in Live(true)) Send(b, "LateUpdate");
			EndOfFrame();
		}

		static List<MonoBehaviour> Live(bool started) =>
			behaviours.Where(b => b.started == started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy).ToList();

		static void EndOfFrame()
		{
			foreach (var o in toDestroy.ToList())
			{
				if (o is GameObject go) Remove(go);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			toDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			if (sceneToLoad != null)
			{
				foreach (var o in objects.ToList()) o.destroyed = true;
				objects.Clear();
				behaviours.Clear();
				timers.Clear();
				Application.loadedLevelName = sceneToLoad;
				sceneToLoad = null;
				scenes[Application.loadedLevelName]();
			}
			Input.EndFrame();
		}

		static void Remove(GameObject go)
		{
			foreach (Transform child in go.transform) Remove(child.gameObject);
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			go.transform.parentLink?.children.Remove(go.transform);
			objects.Remove(go);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add((owner, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), routine, null));
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a script's message method (Start, Update, OnTriggerEnter...) if it has one.</summary>
		internal static void Send(MonoBehaviour b, string method, params object[] args)
		{
			var key = (b.GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, args);
		}
	}

	/// <summary>
	/// Builds objects from a text layout, one object a line, a tab of indent a level of children:
	/// NAME|token|token... Tokens: x,y[,z] local position; ui (a button: a box on the UI layer);
	/// box=w,h[,d] a box collider; trigger; t=TEXT a TextMesh; tag=T; layer=N; a type name adds that
	/// component, and field=VALUE after it sets its inspector field (objects named in this layout).
	/// </summary>
	public static class Layout
	{
		public static List<GameObject> Build(string text)
		{
			var built = new List<GameObject>();
			var path = new List<Transform>();
			var fields = new List<(Component, string, string)>();
			var asm = typeof(Engine).Assembly;
			Func<string, GameObject> find = n => built.First(o => o.name == n);
			foreach (var line in text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim() != ""))
			{
				int depth = line.Length - line.TrimStart('\t').Length;
				var parts = line.Trim().Split('|');
				var go = new GameObject(parts[0]);
				path.RemoveRange(depth, path.Count - depth);
				if (depth > 0) { go.transform.parentLink = path[depth - 1]; path[depth - 1].children.Add(go.transform); }
				path.Add(go.transform);
				built.Add(go);
				Component last = null;
				foreach (var token in parts.Skip(1))
				{
					var kv = token.Split('=', 2);
					if (token == "ui") { go.layer = 5; go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.8f, 1); }
					else if (token == "trigger") go.GetComponent<Collider>().isTrigger = true;
					else if (kv[0] == "box") go.AddComponent<BoxCollider>().size = Vector(kv[1]);
					else if (kv[0] == "t") go.AddComponent<TextMesh>().text = kv[1];
					else if (kv[0] == "tag") go.tag = kv[1];
					else if (kv[0] == "layer") go.layer = int.Parse(kv[1]);
					else if (kv.Length == 2) fields.Add((last, kv[0], kv[1]));
					else if (char.IsUpper(token[0])) last = go.AddComponent(asm.GetType(token) ?? asm.GetType("UnityEngine." + token));
					else go.transform.localPosition = Vector(token);
				}
			}
			foreach (var (component, name, value) in fields)
			{
				var field = component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				var t = field.FieldType;
				field.SetValue(component,
					t == typeof(GameObject) ? find(value)
					: t == typeof(GameObject[]) ? value.Split(',').Select(find).ToArray()
					: t == typeof(Transform) ? find(value).transform
					: t == typeof(Camera) ? find(value).GetComponent<Camera>()
					: Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture));
			}
			return built;
		}

		static Vector3 Vector(string s)
		{
			var v = s.Split(',').Select(p => float.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.Load(name);

		public static void Quit() { Console.WriteLine("[application] quit"); Engine.quit = true; }

		public static void OpenURL(string url) => Console.WriteLine("[application] open " + url);
	}

	/// <summary>Loads from the Resources folder beside the game: NAME.prefab (a Layout text) or NAME.wav.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".prefab")) return new GameObject(path, File.ReadAllText(file + ".prefab"));
			if (File.Exists(file + ".wav")) return new AudioClip { name = path };
			return null;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static bool fullScreen;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
