// The host side of the engine stand-in (not Unity's API): it plays the Unity player for the example and
// the tests. It keeps the live objects, sends the scripts their messages, runs frames of 1/60 s, loads the
// registered scenes, checks triggers and holds the input that Input reads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			internal MonoBehaviour target;
			internal string method;
			internal float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<GameObject> pending = new List<GameObject>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static HashSet<long> overlaps = new HashSet<long>();
		internal static int suspend, frameCount, sceneIndex = -1, levelToLoad = -1;

		/// <summary>Where Debug output goes; the example prints it, the tests keep it.</summary>
		public static Action<string> output = Console.WriteLine;
		/// <summary>Every exception that a script's callback threw, with its stack.</summary>
		public static readonly List<string> exceptions = new List<string>();
		/// <summary>Every line of Debug output since the last Reset.</summary>
		public static readonly List<string> log = new List<string>();

		// Input as the player's device gives it.
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseButtonLastFrame;

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void AddShader(string name) { Shader.known[name] = new Shader { name = name }; }

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Starts over: every object, invoke, coroutine, saved pref and scene is gone; time is 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pending.Clear();
			colliders.Clear();
			overlaps.Clear();
			scenes.Clear();
			exceptions.Clear();
			log.Clear();
			keys.Clear();
			Shader.known.Clear();
			PlayerPrefs.DeleteAll();
			Social.best.Clear();
			iTween.Defaults.easeType = iTween.EaseType.linear;
			mouseButton = mouseButtonLastFrame = false;
			suspend = frameCount = 0;
			sceneIndex = levelToLoad = -1;
			Time.time = 0;
			Time.timeScale = 1;
			Time.deltaTime = 1 / 60f;
		}

		/// <summary>Builds a registered scene now, as the player does when it starts.</summary>
		public static void LoadScene(string name) { LoadNow(scenes.FindIndex(s => s.Key == name)); }

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		public static string SceneName { get { return sceneIndex < 0 ? "" : scenes[sceneIndex].Key; } }

		static void LoadNow(int index)
		{
			if (index < 0 || index >= scenes.Count) {
				Debug.LogError("Scene " + index + " couldn't be loaded: it is not in the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.destroyed)
					DestroyNow(go);
			sceneIndex = index;
			suspend++;
			try {
				scenes[index].Value();
			} finally {
				suspend--;
			}
			Flush();
		}

		/// <summary>Runs the given number of seconds of frames (1/60 s each, at the current timeScale).</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++)
				Frame();
		}

		/// <summary>One frame: Start, Update, due invokes and coroutines, LateUpdate, triggers, destroys, level load.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			StartNew();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && b.started)
					Send(b, "Update");
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.resumeFrame <= frameCount && c.resumeTime <= Time.time)
					Step(c);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && b.started)
					Send(b, "LateUpdate");
			// As in Unity, a script made this frame has its Start before its first trigger message.
			StartNew();
			CheckTriggers();
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time) {
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			mouseButtonLastFrame = mouseButton;
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				LoadNow(level);
			}
		}

		static void StartNew()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
		}

		static void RunInvokes()
		{
			while (true) {
				Invocation next = null;
				foreach (Invocation i in invokes)
					if (i.due <= Time.time && (next == null || i.due < next.due))
						next = i;
				if (next == null)
					return;
				if (next.repeat > 0)
					next.due += next.repeat;
				else
					invokes.Remove(next);
				if (next.target.destroyed)
					invokes.Remove(next);
				else
					Send(next.target, next.method);
			}
		}

		/// <summary>Sends OnMouseDown to the scripts on this object, as a click on its collider does.</summary>
		public static void Click(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).isActiveAndEnabled)
					Send((MonoBehaviour)c, "OnMouseDown");
		}

		internal static MethodInfo FindMethod(Type type, string name, Type arg = null)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, arg == null ? Type.EmptyTypes : new[] { arg }, null);
				if (m != null)
					return m;
			}
			return null;
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		// Calls a message by name, whatever its access; an exception is logged with its stack and the frame goes on.
		internal static void Send(MonoBehaviour b, string message, object arg = null)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methodCache.TryGetValue(key, out m))
				methodCache[key] = m = FindMethod(b.GetType(), message, arg == null ? null : typeof(Collider));
			if (m == null)
				return;
			try {
				m.Invoke(b, arg == null ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		// Runs a coroutine to its next yield and notes when it resumes.
		internal static void Step(Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = w == null ? 0 : Time.time + w.seconds;
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable to the scripts of this object and its children as their state
		/// has changed, and stops coroutines of deactivated ones. While a scene or a copy is being built, this
		/// waits until it is whole.
		/// </summary>
		internal static void Refresh(GameObject go)
		{
			if (suspend > 0) {
				pending.Add(go);
				return;
			}
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed)
					continue;
				if (active && !b.awoken) {
					b.awoken = true;
					Send(b, "Awake");
				}
				bool enable = active && b.enabled_ && !b.destroyed && go.activeInHierarchy;
				if (enable && !b.onEnableCalled) {
					b.onEnableCalled = true;
					Send(b, "OnEnable");
				} else if (!enable && b.onEnableCalled) {
					b.onEnableCalled = false;
					Send(b, "OnDisable");
				}
				if (!go.activeInHierarchy)
					coroutines.RemoveAll(r => r.owner == b);
			}
			foreach (Transform t in go.transform.children.ToArray())
				Refresh(t.gameObject);
		}

		internal static void Flush()
		{
			while (suspend == 0 && pending.Count > 0) {
				GameObject go = pending[0];
				pending.RemoveAt(0);
				if (!go.destroyed)
					Refresh(go);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				go.activeSelf_ = false;
				Refresh(go);
				foreach (Transform t in go.transform.children.ToArray())
					DestroyNow(t.gameObject);
				if (go.transform.parent_ != null)
					go.transform.parent_.children.Remove(go.transform);
				foreach (Component c in go.components)
					Forget(c);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			MonoBehaviour b = obj as MonoBehaviour;
			if (b != null && b.onEnableCalled) {
				b.onEnableCalled = false;
				Send(b, "OnDisable");
			}
			if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				Forget((Component)obj);
			}
			obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour) {
				behaviours.Remove((MonoBehaviour)c);
				invokes.RemoveAll(i => i.target == c);
				coroutines.RemoveAll(r => r.owner == c);
			}
			if (c is Collider)
				colliders.Remove((Collider)c);
		}

		// Each pair of active colliders, one of them a trigger, that starts to overlap this frame sends
		// OnTriggerEnter to the scripts on each side's own object.
		static void CheckTriggers()
		{
			List<Collider> live = colliders.FindAll(c => c.Takes);
			List<Bounds> bounds = live.ConvertAll(c => c.bounds);
			int[] order = new int[live.Count];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			Array.Sort(order, (a, b) => bounds[a].min.z.CompareTo(bounds[b].min.z));
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < order.Length; i++) {
				Collider a = live[order[i]];
				Bounds ba = bounds[order[i]];
				for (int j = i + 1; j < order.Length && bounds[order[j]].min.z <= ba.max.z; j++) {
					Collider b = live[order[j]];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !ba.Intersects(bounds[order[j]]))
						continue;
					long key = Math.Min(a.id, b.id) * 1000000L + Math.Max(a.id, b.id);
					now.Add(key);
					if (!overlaps.Contains(key))
						entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			overlaps = now;
			foreach (KeyValuePair<Collider, Collider> p in entered) {
				SendTrigger(p.Key, p.Value);
				SendTrigger(p.Value, p.Key);
			}
		}

		static void SendTrigger(Collider self, Collider other)
		{
			if (!self || !other)
				return;
			// As in Unity, a disabled script on an active object gets it too.
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour)
					Send((MonoBehaviour)c, "OnTriggerEnter", other);
		}
	}
}
