// Stand-in for the Unity player loop (UnityEngine): scenes, Awake/Start, the frame order, messages, coroutines,
// destroys, cloning. Host is not Unity API: the example and the tests use it to register scene builders,
// make prefabs, set input, step frames and read what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static int deferAwake;
		static string pendingScene;

		/// <summary>The name of every clip started, in order.</summary>
		public static readonly List<string> Played = new List<string>();
		public static Action<string> Print = Console.WriteLine;
		public static string Scene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		static int FrameCount { get; set; }
		public static IEnumerable<GameObject> SceneObjects => objects.ToArray();

		public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
		public static void RegisterResource(string path, Object asset) => resources[path] = asset;

		/// <summary>Takes the object and its children out of the scene: not found, not updated; only its clones enter the scene.</summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			SetInScene(prefab, false);
			return prefab;
		}

		/// <summary>Sets the pointer (touch 0 as the mouse) for the next frames.</summary>
		public static void SetPointer(Vector2 position, bool pressed)
		{
			Input.mousePosition = position;
			Input.held = pressed;
		}
		public static void SetTouches(params Touch[] touches) => Input.touches = touches;
		public static void SetKeys(params KeyCode[] keys) => Input.keys = new HashSet<KeyCode>(keys);
		public static void SetAxis(string name, float value) => Input.axes[name] = value;

		/// <summary>Destroys everything, kept objects too, and starts time, input, logs and the quit flag afresh.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			destroys.Clear();
			coroutines.Clear();
			resources.Clear();
			Played.Clear();
			pendingScene = null;
			Scene = null;
			QuitRequested = false;
			FrameCount = 0;
			Time.time = 0;
			Input.Clear();
			Camera.visible.Clear();
			Physics.contacts.Clear();
			AudioListener.volume = 1f;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}

		/// <summary>Loads a scene at once: what is not kept goes, the builder runs, then Awake of its active components in creation order.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action builder)) { Debug.LogError($"Scene '{name}' couldn't be loaded"); return; }
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.kept) DestroyNow(g);
			Scene = name;
			deferAwake++;
			try { builder(); }
			finally { deferAwake--; }
			foreach (Component c in components.ToArray())
				if (!c.awoken && c && c.gameObject.activeInHierarchy) Awake(c);
		}

		internal static void RequestScene(string name) => pendingScene = name;

		/// <summary>Runs frames for the given game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)MathF.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--) Step();
		}

		/// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, animators, LateUpdate, render callbacks, OnGUI, destroys and scene load.</summary>
		public static void Step()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !c.started && c.awoken && Live(mb))
				{
					c.started = true;
					Call(mb, "Start", null);
				}
			// FixedUpdate and the physics step run exactly once each frame, unlike Unity, which
			// runs them zero or more times a frame as game time passes the fixed timestep.
			Broadcast("FixedUpdate");
			Physics.Step(FrameTime);
			Broadcast("Update");
			StepCoroutines();
			foreach (Component c in components.ToArray())
				if (c is Animator a && a && a.gameObject.activeInHierarchy) a.Step();
			Broadcast("LateUpdate");
			Camera.Render();
			Broadcast("OnGUI");
			foreach (var d in destroys.ToArray())
				if (d.time <= Time.time + 1e-4f) { destroys.Remove(d); DestroyNow(d.target); }
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
			FrameCount++;
			Time.time = FrameCount * FrameTime;
			Input.EndFrame();
		}

		static bool Live(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void Broadcast(string message)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && c.started && Live(mb)) Call(mb, message, null);
		}

		/// <summary>The method of that name, found through the class and its base classes, private ones too; the most derived wins.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message; an exception is printed as Unity logs it and the frame goes on.</summary>
		internal static bool Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		/// <summary>An engine message (contacts, render callbacks) to every awake script of the object.</summary>
		internal static void Notify(GameObject g, string name, object arg)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && c && c.awoken) Call(mb, name, arg);
		}

		static void LogException(Exception e)
		{
			string frame = e.StackTrace?.Split('\n')[0].Trim() ?? "";
			Debug.LogError($"{e.GetType().Name}: {e.Message}\n  {frame}");
		}

		internal static void Register(GameObject g) => objects.Add(g);

		internal static Component Attach(GameObject g, Component c)
		{
			c.owner = g;
			g.components.Add(c);
			if (g.inScene) components.Add(c);
			if (deferAwake == 0 && g.inScene && g.activeInHierarchy) Awake(c);
			return c;
		}

		static void Awake(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour mb) Call(mb, "Awake", null);
		}

		internal static void AwakeTree(GameObject g)
		{
			if (deferAwake > 0 || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (!c.awoken && c) Awake(c);
			foreach (Transform child in g.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void SetInScene(GameObject g, bool inScene)
		{
			g.inScene = inScene;
			objects.Remove(g);
			foreach (Component c in g.components) components.Remove(c);
			if (inScene) { objects.Add(g); components.AddRange(g.components); }
			foreach (Transform child in g.transform.children) SetInScene(child.gameObject, inScene);
		}

		internal static void QueueDestroy(Object target, float t) => destroys.Add((target, Time.time + t));

		static void DestroyNow(Object target)
		{
			if (!target) return;
			if (target is Component c)
			{
				if (c is MonoBehaviour mb && c.awoken) Call(mb, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			GameObject g = (GameObject)target;
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component comp in g.components.ToArray())
				if (comp is MonoBehaviour mb && comp.awoken) Call(mb, "OnDestroy", null);
			foreach (Component comp in g.components) { comp.destroyed = true; components.Remove(comp); }
			g.destroyed = true;
			g.transform.parent = null;
			objects.Remove(g);
		}

		/// <summary>Instantiate: clones the object with its children and components, re-points references inside the copy, then Awakes it.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copies = new List<(Component from, Component to)>();
			deferAwake++;
			GameObject root;
			try
			{
				root = CloneTree(original, null, map, copies);
				root.name = original.name + "(Clone)";
				foreach (var (from, to) in copies)
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							// Like Unity's serialisation: public fields of scripts, all state of the engine's own components.
							if (!f.IsPublic && t.Assembly != typeof(Object).Assembly) continue;
							object value = f.GetValue(from);
							if (value is Object o && o is not null && map.TryGetValue(o, out Object inside)) value = inside;
							f.SetValue(to, value);
						}
				foreach (var (_, to) in copies) to.Cloned();
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			finally { deferAwake--; }
			AwakeTree(root);
			return root;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> copies)
		{
			Transform ot = original.transform;
			var g = new GameObject(original.name, ot is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
			{
				tag = original.tag, layer = original.layer
			};
			g.SetActive(original.activeSelf);
			g.transform.position = ot.position;
			g.transform.rotation = ot.rotation;
			g.transform.localScale = ot.localScale;
			g.transform.parent = parent;
			map[original] = g;
			map[ot] = g.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component copy = Attach(g, (Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = copy;
				copies.Add((c, copy));
			}
			foreach (Transform child in ot.children) CloneTree(child.gameObject, g.transform, map, copies);
			return g;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.until = 0;
			co.frame = FrameCount;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; LogException(e); return; }
			switch (co.routine.Current)
			{
				case WaitForSeconds w: co.until = Time.time + w.seconds; break;
				case Coroutine c: co.waitFor = c; break;
				case IEnumerator nested: co.waitFor = StartCoroutine(co.owner, nested); break;
			}
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
				if (co.done || co.frame >= FrameCount) continue;
				if (co.waitFor != null ? co.waitFor.done : Time.time + 1e-4f >= co.until) Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// This stub returns a fixed 1/60 s every frame, whereas Unity's deltaTime is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime => Host.FrameTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Print(message?.ToString() ?? "Null");
		}
		/// <summary>
		/// The message is printed just like Log, with no error level, unlike Unity, which logs it
		/// as an error.
		/// </summary>
		public static void LogError(object message) => Log(message);
	}

	/// <summary>
	/// Only five keys exist here, numbered 0 to 4, unlike Unity's KeyCode, which has many more and
	/// gives Escape 27 and Space 32.
	/// </summary>
	public enum KeyCode { None, Escape, Home, Menu, Space }

	/// <summary>
	/// The stub has only position and deltaPosition; Unity's Touch also has fingerId, phase,
	/// tapCount and more.
	/// </summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		internal static bool held, wasHeld;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can be down in this stub; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		/// <summary>
		/// This returns the same value as GetAxis, unlike Unity, where GetAxis is smoothed and
		/// GetAxisRaw is not.
		/// </summary>
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
		/// <summary>The default input manager's "Jump" button is the space key.</summary>
		public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && keys.Contains(KeyCode.Space) && !lastKeys.Contains(KeyCode.Space);
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];

		internal static void EndFrame()
		{
			wasHeld = held;
			lastKeys = keys;
		}

		internal static void Clear()
		{
			held = wasHeld = false;
			keys = new HashSet<KeyCode>();
			lastKeys = new HashSet<KeyCode>();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
