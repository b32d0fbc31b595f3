// Stand-in for the Unity engine's player loop: the scene, its messages, coroutines, Invoke,
// Destroy, Instantiate and scene loads. Not part of Unity's API: the host (example/) and the tests
// drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scene as Unity's player loop would. Each Frame runs fixed steps (FixedUpdate, then
	/// body movement), advances time, starts new behaviours, then runs Update, Invokes, coroutines
	/// and LateUpdate. Destroys and scene requests wait until the end of the frame. Messages reach
	/// behaviours through cached reflection lookups. Objects made inside Build or Clone get their
	/// Awake only when the outermost builder has finished.
	/// </summary>
	public static class Engine
	{
		static List<GameObject> roots = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Invocation> invokes = new List<Invocation>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static int building;
		static float fixedAccumulator;

		public static int frameCount { get; private set; }
		public static string sceneName { get; private set; }

		// The host's side: what the game hands to the phone app and what it logs.
		public static Action<string, object[]> HostCall;
		public static Action<string> UrlOpened;
		public static Action<LogType, string> Logged;
		public static Action<string> SceneLoaded;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		/// <summary>A fresh engine: empty scene, time at 0, no input, PlayerPrefs reread.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToList()) DestroyNow(root);
			roots.Clear();
			coroutines.Clear();
			destroys.Clear();
			invokes.Clear();
			pendingScene = null;
			sceneName = null;
			building = 0;
			fixedAccumulator = 0;
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			AudioListener.volume = 1;
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Loads a scene now, as the end of a frame would.</summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject root in roots.ToList())
				if (!root.keptOnLoad) DestroyNow(root);
			sceneName = name;
			if (SceneLoaded != null) SceneLoaded(name);
			Build(builder);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Runs a builder that makes objects; they wake only once it is done.</summary>
		public static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject root in roots.ToList())
					if (root.activeInHierarchy) WakeTree(root);
		}

		/// <summary>Takes an object out of the scene: a prefab, seen by nothing but Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			roots.Remove(go);
			return go;
		}

		internal static void AddRoot(GameObject go) { roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
		internal static bool InScene(GameObject root) { return !root.prefab && roots.Contains(root); }
		internal static bool Building { get { return building > 0; } }

		public static IEnumerable<GameObject> SceneRoots() { return roots.ToList(); }

		/// <summary>Every object of the scene in hierarchy order; only active ones if asked.</summary>
		public static List<GameObject> SceneObjects(bool activeOnly)
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToList())
				Walk(root, g => { if (!activeOnly || g.activeInHierarchy) all.Add(g); });
			return all;
		}

		internal static void Walk(GameObject go, Action<GameObject> visit)
		{
			visit(go);
			foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, visit);
		}

		// ---- messages ----

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= args && !x.IsGenericMethod)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a method by name; an exception is logged and the frame goes on. A message's
		/// values are converted to the parameters' types; a coroutine's value goes as it is, as
		/// reflection takes it.</summary>
		internal static object Invoke(MonoBehaviour target, string name, object[] args, bool convert = true)
		{
			MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return null;
			object[] pass = m.GetParameters().Length == 0 ? null : args.Select((a, i) => convert ? Convert(a, m.GetParameters()[i].ParameterType) : a).ToArray();
			try { return m.Invoke(target, pass); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(Vector3) && value is Vector2) return (Vector3)(Vector2)value;
			if (type == typeof(Vector2) && value is Vector3) return (Vector2)(Vector3)value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}

		/// <summary>Sends a message; true when the behaviour has the method.</summary>
		internal static bool Call(MonoBehaviour target, string name, object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return false;
			object result = Invoke(target, name, args);
			if (result is IEnumerator && target.owner.activeInHierarchy) StartCoroutine(target, (IEnumerator)result, null);
			return true;
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Sends a message to every behaviour of an active object, enabled or not.</summary>
		public static void Send(GameObject go, string name, params object[] args)
		{
			if (!go.activeInHierarchy) return;
			// A message that no behaviour can receive is silently dropped. Unity's SendMessage
			// logs an error in that case by default.
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) Call(b, name, args.Length == 0 ? null : args);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || m.awoken || m.destroyed) return;
			if (Building) return;
			m.awoken = true;
			Call(m, "Awake", null);
			if (m.enabledFlag && !m.destroyed && m.owner.activeInHierarchy) Call(m, "OnEnable", null);
		}

		static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) Wake(c);
			foreach (Transform child in go.transform.children.ToList()) WakeTree(child.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (active)
			{
				if (Building) return;
				Walk(go, g =>
				{
					if (!g.activeInHierarchy) return;
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					{
						if (!m.awoken) Wake(m);
						else if (m.enabledFlag) Call(m, "OnEnable", null);
					}
				});
			}
			else
			{
				Walk(go, g =>
				{
					if (!g.activeFlag && g != go) return;
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					{
						StopCoroutines(m, c => true);
						if (m.awoken && m.enabledFlag) Call(m, "OnDisable", null);
					}
				});
			}
		}

		// ---- the frame ----

		/// <summary>Runs frames for this many seconds of real time, 60 a second.</summary>
		public static void Run(float seconds)
		{
			// The call always runs at least one frame, and seconds are rounded to whole 60ths. For
			// example, 0.5 runs 30 frames and 0.001 runs 1.
			int frames = Math.Max(1, (int)Math.Round(seconds * 60));
			for (int i = 0; i < frames; i++) Frame();
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in SceneObjects(true))
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>())
					if (m.enabledFlag && m.awoken && !m.destroyed) live.Add(m);
			return live;
		}

		static void Each(string message, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour m in Live())
				if (m.enabledFlag && !m.destroyed && m.owner.activeInHierarchy && when(m)) Call(m, message, null);
		}

		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			float dt = Time.frameTime * Time.timeScale;

			fixedAccumulator += dt;
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixed = true;
				try
				{
					Each("FixedUpdate", m => m.started);
					foreach (GameObject g in SceneObjects(true))
					{
						foreach (Rigidbody2D b in g.GetComponents<Rigidbody2D>()) b.Step(Time.fixedDeltaTime);
						foreach (Rigidbody b in g.GetComponents<Rigidbody>()) b.Step(Time.fixedDeltaTime);
					}
				}
				finally { Time.inFixed = false; }
			}

			Time.Advance(dt);

			List<MonoBehaviour> starting;
			// The loop repeats because a Start can create or enable more behaviours. Those also
			// get Start before this frame's Update.
			while ((starting = Live().Where(m => !m.started).ToList()).Count > 0)
				foreach (MonoBehaviour m in starting)
				{
					if (m.started || !m.enabledFlag || m.destroyed || !m.owner.activeInHierarchy) continue;
					m.started = true;
					Call(m, "Start", null);
				}

			Each("Update", m => m.started);
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate", m => m.started);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToList())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null && go.transform.root.gameObject.prefab)
			{
				Debug.LogError("Destroying assets is not permitted: " + obj.name);
				return;
			}
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
				{
					go.activeFlag = false;
					ActivationChanged(go, false);
					go.activeFlag = true;
				}
				Walk(go, g =>
				{
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					{
						if (m.awoken) Call(m, "OnDestroy", null);
						StopCoroutines(m, c => true);
						CancelInvokes(m);
					}
				});
				Walk(go, g =>
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				});
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				else roots.Remove(go);
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform is ignored without a message. Unity logs an error instead.
			if (comp is Transform) return;
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null)
			{
				if (mb.awoken && mb.enabledFlag && mb.owner.activeInHierarchy) Call(mb, "OnDisable", null);
				if (mb.awoken) Call(mb, "OnDestroy", null);
				StopCoroutines(mb, c => true);
				CancelInvokes(mb);
			}
			comp.destroyed = true;
			comp.owner.components.Remove(comp);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					LogException(e);
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.readyFrame = frameCount + 1;
				c.resumeAt = 0;
				c.waitingFor = null;
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) c.waitingFor = (Coroutine)y;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.owner.activeInHierarchy) { Finish(c); continue; }
				if (c.waitingFor != null ? !c.waitingFor.done : (c.readyFrame > frameCount || c.resumeAt > Time.time)) continue;
				Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner == (object)owner && which(c)) Finish(c);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation { target = target, method = method, at = Time.time + time });
		}

		internal static void CancelInvokes(MonoBehaviour target)
		{
			invokes.RemoveAll(i => i.target == (object)target);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (i.at > Time.time) continue;
				invokes.Remove(i);
				if (!i.target.destroyed && i.target.owner.activeInHierarchy) Call(i.target, i.method, null);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				foreach (KeyValuePair<object, object> pair in map.ToList())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			finally { building--; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!Building && copy.activeInHierarchy) WakeTree(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				RemoveRoot(cg);
				cg.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cg.transform);
			}
			return copy;
		}

		static bool Serialized(FieldInfo f, bool engineType)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !engineType) return false;
			return engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, engineType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type type = value.GetType();
			if (value is string || type.IsPrimitive || type.IsEnum) return value;
			if (value is Delegate)
			{
				Delegate d = (Delegate)value;
				if (d.Target != null && map.TryGetValue(d.Target, out mapped)) return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
				return d;
			}
			if (type.IsArray)
			{
				Array a = (Array)value, b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList && type.IsGenericType)
			{
				IList a = (IList)value, b = (IList)Activator.CreateInstance(type);
				foreach (object o in a) b.Add(CopyValue(o, map));
				return b;
			}
			// A field holding an instance of a non-Serializable class is shared with the clone
			// rather than copied. Unity does not serialize such fields, so its clone keeps the
			// field's own initial value.
			if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
			object copy = Activator.CreateInstance(type, true);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsStatic && !f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(value), map));
			return copy;
		}
	}
}
