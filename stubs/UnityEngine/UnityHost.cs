// Stands in for the Unity player: the scene table, scene loading, the frame loop and the input the user gives.
// It also holds the engine's bookkeeping (scene objects, pending destroys and loads, message lookup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityHost
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		static List<Component> batch;  // components added while a scene is built or an object instantiated
		internal static readonly List<GameObject> objects = new List<GameObject>();  // live scene objects, in creation order
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static string pendingLevel;
		internal static int frame;

		/// <summary>Where PlayerPrefs keeps its file: by default the folder of the binaries.</summary>
		public static string PlayerPrefsFolder = AppContext.BaseDirectory;
		/// <summary>Where Debug.Log, Application.OpenURL and Application.Quit report.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene; the new components'
		/// Awake (all), then OnEnable (all) run once the builder returns.</summary>
		public static void LoadScene(string sceneName)
		{
			Action build = scenes[sceneName];
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent is null && !go.kept)
					DestroyNow(go);
			pendingLevel = null;
			Application.loadedLevelName = sceneName;
			Deferred(build);
		}

		/// <summary>One frame: the clocks, Start, FixedUpdate and physics per fixed step due, Update, coroutines,
		/// LateUpdate, OnGUI, then the destroys due and a pending level load.</summary>
		public static void Step(float dt = 0.02f)
		{
			frame++;
			Time.realNow += dt;
			Time.now += dt * Time.timeScale;
			Input.NewFrame();
			Time.deltaTime = dt * Time.timeScale;
			Broadcast("Start");
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt * Time.timeScale;
			Broadcast("Start");
			Broadcast("Update");
			Coroutines.Resume();
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			for (int i = 0; i < destroys.Count; i++)
				if (Time.Reached(destroys[i].Value))
				{
					Object o = destroys[i].Key;
					destroys.RemoveAt(i--);
					DestroyNow(o);
				}
			foreach (AsyncOperation op in loads.ToArray())
				if (op.progress < 0.9f)
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
				else
				{
					loads.Remove(op);
					LoadLevel(op.level);
					op.progress = 1f;
					op.isDone = true;
				}
			if (pendingLevel != null)
				LoadLevel(pendingLevel);
		}

		/// <summary>Steps until `seconds` of real time have passed.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (int i = (int)Math.Ceiling(seconds / dt - 1e-4); i > 0; i--)
				Step(dt);
		}

		/// <summary>Destroys every object (kept ones too, with OnDisable and OnDestroy), clears input and pending work,
		/// and puts the clock back to 0 with timeScale 1; the scene table stays.</summary>
		public static void Reset()
		{
			batch = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent is null)
					DestroyNow(go);
			objects.Clear();
			destroys.Clear();
			loads.Clear();
			Coroutines.Clear();
			Input.Clear();
			pendingLevel = null;
			Application.loadedLevelName = null;
			QuitRequested = false;
			frame = 0;
			Time.now = Time.realNow = Time.fixedNow = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
		}

		/// <summary>An asset GameObject, outside the scene until instantiated; children parented to it (before their
		/// components are added) are assets too.</summary>
		public static GameObject CreatePrefab(string name)
		{
			var go = new GameObject(name) { isAsset = true };
			objects.Remove(go);
			return go;
		}

		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

		/// <summary>One finger and the mouse at a screen point (pixels, origin bottom-left).</summary>
		public static void SetTouch(Vector2 screenPos, bool down) { Input.SetTouch(screenPos, down); }

		static void LoadLevel(string level)
		{
			if (scenes.ContainsKey(level))
				LoadScene(level);
			else
			{
				pendingLevel = null;
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
			}
		}

		// Runs `build`; the components it adds are activated together afterwards (or with the enclosing batch).
		internal static void Deferred(Action build)
		{
			List<Component> outer = batch, mine = batch = new List<Component>();
			build();
			batch = outer;
			if (outer != null)
				outer.AddRange(mine);
			else
			{
				foreach (Component c in mine)
					c.held = false;
				Activate(mine);
			}
		}

		internal static void Added(Component c)
		{
			if (batch != null)
			{
				c.held = true;
				batch.Add(c);
			}
			else
				Activate(new List<Component> { c });
		}

		/// <summary>Awake on each behaviour of an active object not yet awoken, then OnEnable on each enabled one.</summary>
		internal static void Activate(List<Component> list)
		{
			foreach (Component c in list)
			{
				var b = c as Behaviour;
				if (b != null && Ready(b) && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Component c in list)
			{
				var b = c as Behaviour;
				if (b != null && Ready(b) && b.awoken && b.isEnabled && !b.live)
				{
					b.live = true;
					Call(b, "OnEnable");
				}
			}
		}

		static bool Ready(Behaviour b) { return !b.destroyed && !b.held && !b.gameObject.isAsset && b.gameObject.activeInHierarchy; }

		/// <summary>OnDisable on each enabled behaviour, and its coroutines stop.</summary>
		internal static void Deactivate(List<Component> list)
		{
			foreach (Component c in list)
				if (c is Behaviour)
				{
					Disable((Behaviour)c);
					if (c is MonoBehaviour)
						Coroutines.Stop((MonoBehaviour)c, null);
				}
		}

		internal static void Disable(Behaviour b)
		{
			if (b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			var go = o as GameObject;
			var list = new List<Component>();
			if (go is not null)
				foreach (GameObject g in go.Tree())
					list.AddRange(g.components);
			else if (o is Component)
				list.Add((Component)o);
			Deactivate(list);
			foreach (Component c in list)
				if (c is Behaviour && ((Behaviour)c).awoken)
					Call((Behaviour)c, "OnDestroy");
			foreach (Component c in list)
				c.destroyed = true;
			o.destroyed = true;
			if (go is not null)
			{
				foreach (GameObject g in go.Tree())
				{
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.Attach(null);
			}
			else if (o is Component)
				((Component)o).gameObject.components.Remove((Component)o);
		}

		// Calls the message on every live behaviour; "Start" only on those not started yet, the others only on
		// started ones.
		static void Broadcast(string message)
		{
			bool start = message == "Start";
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && b.live && b.started != start)
					{
						b.started = true;
						Call(b, message);
					}
				}
		}

		// A lifecycle message; a Start written as a coroutine runs as one.
		static void Call(Behaviour b, string message)
		{
			MethodInfo m = b is MonoBehaviour ? FindMethod(b.GetType(), message, 0) : null;
			var routine = m == null ? null : Invoke(b, m, null) as IEnumerator;
			if (routine != null)
				((MonoBehaviour)b).StartCoroutine(routine);
		}

		/// <summary>A method of a script found by name and parameter count, private and inherited ones too (the most
		/// derived declaration; a virtual one dispatches as usual).</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			var key = Tuple.Create(type, name, parameterCount);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == parameterCount)
							found = m;
				methods[key] = found;
			}
			return found;
		}

		/// <summary>The method a message with (or without) a value goes to: one taking the value, else one taking none.</summary>
		internal static MethodInfo FindMessage(Type type, string name, bool withValue)
		{
			return FindMethod(type, name, withValue ? 1 : 0) ?? FindMethod(type, name, withValue ? 0 : 1);
		}

		/// <summary>An exception thrown by a script is logged and the frame goes on, as in Unity.</summary>
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}
