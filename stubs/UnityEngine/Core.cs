// Stand-in for the Unity engine's core (UnityEngine): objects with Unity's null semantics,
// GameObjects and components, transforms, the component lifecycle and the frame loop
// (Awake/OnEnable/Start/Update/LateUpdate/OnGUI/OnDisable/OnDestroy, OnBecameVisible/OnBecameInvisible, coroutines, Invoke,
// end-of-frame Destroy). The host drives frames through Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string name_ = "";

		public virtual string name { get { return name_; } set { name_ = value; } }

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = isNull(a), bn = isNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!isNull(o)) Engine.destroyLater(o, t); }
		public static void DestroyImmediate(Object o) { if (!isNull(o)) Engine.destroyNow(o); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original) {
			if (original is GameObject go) return Engine.cloneTree(go, null);
			if (original is Component c) { GameObject copy = Engine.cloneTree(c.gameObject, null); return copy.GetComponent(c.GetType()); }
			return (Object)original.MemberwiseClone();
		}
		public static GameObject Instantiate(GameObject original, Transform parent) { return Engine.cloneTree(original, parent); }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, dontDestroyOnLoad, isAsset;
		internal readonly int serial;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset) {
			this.name = name;
			isAsset = asset || Engine.buildingAsset;
			serial = Engine.register(this);
			// Unity gives a new GameObject a plain Transform, but this stub attaches a
			// RectTransform to every object. The rest of the stub reaches it as components[0], so
			// it must stay the first component attached.
			Engine.attach(this, new RectTransform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy {
			get { return activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelf_ == value) return;
			bool before = activeInHierarchy;
			activeSelf_ = value;
			if (before != activeInHierarchy) Engine.activeChanged(this, !before);
		}

		public Component AddComponent(Type type) { return Engine.attach(this, (Component)Activator.CreateInstance(type, true)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			foreach (Transform t in transform.selfAndDescendants())
				if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.components.OfType<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) found |= Engine.callMessage(mb, methodName, value, value != null);
			// Unity reports a missing receiver as an error by default. This stub only writes a
			// plain log line and carries on.
			if (!found) Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		// Unity: only active objects are found; "A/B" is a path from a root.
		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Engine.liveObjects())
					if (root.transform.parent == null && root.name == parts[0] && root.activeInHierarchy) {
						Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
						if (parts.Length == 1) return root;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.liveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }
		public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		bool enabled_ = true;
		internal bool awoken, started, enabledCalled;
		public bool enabled {
			get { return enabled_; }
			set {
				if (enabled_ == value) return;
				enabled_ = value;
				if (awoken && gameObject_.activeInHierarchy) Engine.setEnabledState(this, value);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly IEnumerator routine;
		internal string methodName;
		internal float resumeTime;
		internal int resumeFrame;
		internal Coroutine waitingFor;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.findMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.startCoroutine(this, e, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Engine.stopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.stopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Engine.stopCoroutines(this, c => c.methodName == methodName); }
		public void Invoke(string methodName, float time) { Engine.invokeLater(this, methodName, time); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	/// <summary>The host's side of the engine: the frame loop and the object registry.</summary>
	public static class Engine {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
		static readonly List<Action> answers = new List<Action>();
		static int serialCounter;
		internal static bool buildingAsset;
		public static int frame { get; private set; }
		/// <summary>Every exception a script threw (Unity logs it and goes on).</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		/// <summary>Written for each exception a script throws.</summary>
		public static Action<Exception> onError = e => Console.WriteLine("Exception: " + e);

		/// <summary>Forgets every object and timer (a fresh start of the program).</summary>
		public static void Reset() {
			foreach (GameObject go in liveObjects()) if (go.transform.parent == null) destroyNow(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); answers.Clear(); errors.Clear();
			frame = 0; Time.reset(); Input.clear(); SceneManagement.SceneManager.reset();
		}

		internal static int register(GameObject go) { if (!go.isAsset) objects.Add(go); return ++serialCounter; }
		internal static IEnumerable<GameObject> liveObjects() { return objects.Where(o => !o.destroyed).ToList(); }
		/// <summary>Live objects of the scene (and the persistent ones), in creation order.</summary>
		public static IReadOnlyList<GameObject> allObjects { get { return liveObjects().ToList(); } }

		// --- components and the lifecycle ---
		internal static Component attach(GameObject go, Component c) {
			c.gameObject_ = go;
			go.components.Add(c);
			if (c is Behaviour b && !go.isAsset && !loading && go.activeInHierarchy) awake(b);
			return c;
		}

		/// <summary>The host, while it builds a scene: Awake waits until the whole scene stands, as in a scene file.</summary>
		public static bool loading;
		/// <summary>The host: Awake and OnEnable for every active object not yet awoken, the given ones first.</summary>
		public static void AwakeAll(params GameObject[] first) {
			loading = false;
			foreach (GameObject go in first.Concat(liveObjects()).Where(g => g != null).Distinct().ToList())
				if (go.activeInHierarchy) foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) if (!b.awoken && !b.destroyed) awake(b);
		}

		static void awake(Behaviour b) {
			if (b.awoken) return;
			b.awoken = true;
			if (b is MonoBehaviour mb) callMessage(mb, "Awake", null, false);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) setEnabledState(b, true);
		}

		internal static void setEnabledState(Behaviour b, bool on) {
			if (b.enabledCalled == on) return;
			b.enabledCalled = on;
			if (b is MonoBehaviour mb) callMessage(mb, on ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void activeChanged(GameObject go, bool nowActive) {
			if (loading && nowActive) return;
			foreach (Transform t in go.transform.selfAndDescendants().ToList()) {
				GameObject g = t.gameObject;
				bool reached = true;
				for (Transform u = t; u != go.transform; u = u.parent) reached &= u.gameObject.activeSelf_;
				if (!reached) continue;
				foreach (Component c in g.components.ToList()) {
					if (!(c is Behaviour b) || g.isAsset) continue;
					if (nowActive) { if (!b.awoken) awake(b); else if (b.enabled) setEnabledState(b, true); }
					else if (b.awoken) {
						if (b.enabled) setEnabledState(b, false);
						if (b is MonoBehaviour mb) stopCoroutines(mb, x => true);
					}
				}
			}
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo findMethod(Type type, string name, bool withArg) {
			var key = (type, name, withArg);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
				if (found != null) break;
			}
			return methodCache[key] = found;
		}

		/// <summary>Calls a message method by name (as Unity does); an IEnumerator result runs as a coroutine.</summary>
		internal static bool callMessage(MonoBehaviour mb, string name, object arg, bool withArg) {
			MethodInfo m = findMethod(mb.GetType(), name, withArg);
			if (m == null) return false;
			try {
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e) startCoroutine(mb, e, name);
			} catch (TargetInvocationException ex) { report(ex.InnerException); }
			return true;
		}

		internal static void report(Exception e) { errors.Add(e); onError?.Invoke(e); }

		// --- coroutines ---
		internal static Coroutine startCoroutine(MonoBehaviour mb, IEnumerator routine, string name) {
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(mb, routine) { methodName = name };
			coroutines.Add(c);
			advance(c);
			return c;
		}

		internal static void stopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which) {
			foreach (Coroutine c in coroutines.Where(c => c.owner == mb && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static bool ready(Coroutine c) {
			if (c.waitingFor != null) return c.waitingFor.done;
			return frame >= c.resumeFrame && Time.time >= c.resumeTime - 1e-5f;
		}

		static void advance(Coroutine c) {
			c.waitingFor = null;
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { report(e); more = false; c.stack.Clear(); }
				if (c.done) return;
				if (!more) {
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is Coroutine other) { c.waitingFor = other; c.resumeFrame = frame + 1; return; }
				c.resumeFrame = frame + 1;
				c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
				return;
			}
		}

		// --- Invoke ---
		internal static void invokeLater(MonoBehaviour mb, string method, float t) { invokes.Add((mb, method, Time.time + t)); }
		internal static void cancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method)); }

		// --- an outside service's answer (an SDK's callback): on the main thread at the next frame's start ---
		internal static void answerLater(Action answer) { answers.Add(answer); }

		// --- destroy ---
		internal static void destroyLater(Object o, float t) { pendingDestroys.Add((o, Time.time + t)); }
		/// <summary>Destroy called on it (or its object) to take effect at this frame's end: Unity gives it no Start.</summary>
		static bool destroyedThisFrame(Component c) { return pendingDestroys.Any(d => d.time <= Time.time + 1e-5f && (ReferenceEquals(d.target, c) || ReferenceEquals(d.target, c.gameObject))); }

		internal static void destroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToList()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) destroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			} else if (o is Component c) {
				if (c is Transform) { destroyNow(c.gameObject); return; }
				destroyComponent(c);
				c.gameObject.components.Remove(c);
			} else o.destroyed = true;
		}

		static void destroyComponent(Component c) {
			if (c is Behaviour b && b.awoken) {
				if (b.enabledCalled) setEnabledState(b, false);
				if (b is MonoBehaviour mb) { stopCoroutines(mb, x => true); cancelInvoke(mb, null); callMessage(mb, "OnDestroy", null, false); }
			}
			c.destroyed = true;
		}

		// --- Instantiate: a deep copy whose references inside the copied tree point at the copies ---
		internal static GameObject cloneTree(GameObject original, Transform parent) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = copyObject(original, map, true);
			foreach (var pair in map) if (pair.Value is Component c && !(c is Transform)) copyFields(pair.Key, c, map);
			copy.name = original.name + "(Clone)";
			copy.activeSelf_ = original.activeSelf_;
			if (parent != null) copy.transform.SetParent(parent, false);
			bool wasAsset = buildingAsset; buildingAsset = false;
			foreach (GameObject g in map.Values.OfType<GameObject>()) { g.isAsset = false; if (!objects.Contains(g)) objects.Add(g); }
			buildingAsset = wasAsset;
			if (copy.activeInHierarchy) activeChanged(copy, true);
			return copy;
		}

		static GameObject copyObject(GameObject src, Dictionary<Object, Object> map, bool root) {
			bool wasAsset = buildingAsset; buildingAsset = true;
			GameObject dst = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
			buildingAsset = wasAsset;
			dst.activeSelf_ = src.activeSelf_;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.copyFrom(st);
			foreach (Component c in src.components.Skip(1)) {
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject_ = dst;
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) {
				GameObject cc = copyObject(child.gameObject, map, false);
				cc.transform.parent_ = dt;
				dt.children.Add(cc.transform);
			}
			return dst;
		}

		static object remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object m)) return m;
			if (v is IList list && !(v is Array) && list.Cast<object>().Any(x => x is Object xo && map.ContainsKey(xo))) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) copy.Add(remap(x, map));
				return copy;
			}
			if (v is Array arr && arr.Cast<object>().Any(x => x is Object xo && map.ContainsKey(xo))) {
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i), map), i);
				return copy;
			}
			return v;
		}

		static void copyFields(Object srcObj, Component dst, Dictionary<Object, Object> map) {
			bool engineType = dst.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = dst.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) continue;
					bool serialized = engineType || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (serialized) f.SetValue(dst, remap(f.GetValue(srcObj), map));
				}
			if (srcObj is Behaviour sb && dst is Behaviour db) db.enabled = sb.enabled;
		}

		// --- the frame ---
		/// <summary>Runs one frame of dt seconds, as Unity's player loop does.</summary>
		public static void Step(float dt) {
			// what the host did between frames (a tap) ends as the frame it belongs to would: its Destroy calls first
			destroyDue();
			frame++;
			Time.advance(dt);
			Input.beginFrame();
			List<Action> due = answers.ToList();
			answers.Clear();
			foreach (Action answer in due) try { answer(); } catch (Exception e) { report(e); }
			var behaviours = liveObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !destroyedThisFrame(mb)) {
					mb.started = true;
					callMessage(mb, "Start", null, false);
				}
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) callMessage(mb, "Update", null, false);
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.resumeFrame <= frame && ready(c)) {
					if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
					advance(c);
				}
			foreach (var i in invokes.Where(i => i.time <= Time.time + 1e-5f).ToList()) {
				invokes.Remove(i);
				if (!i.owner.destroyed) callMessage(i.owner, i.method, null, false);
			}
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) callMessage(mb, "LateUpdate", null, false);
			updateVisibility();
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) callMessage(mb, "OnGUI", null, false);
			endOfFrame();
		}

		// as rendering does: OnBecameVisible / OnBecameInvisible when a renderer's object comes into or leaves every camera's view
		static void updateVisibility() {
			List<Camera> cameras = liveObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToList();
			foreach (GameObject go in liveObjects().Where(g => g.activeInHierarchy))
				foreach (Renderer r in go.GetComponents<Renderer>()) {
					// Visibility here depends only on whether the object's position lies on
					// screen, in front of some enabled camera. Unity tests the renderer's bounds
					// instead, so a large object whose position is off screen counts as invisible
					// here but can be visible in Unity.
					bool seen = r.enabled && cameras.Any(c => c.sees(go.transform.position));
					if (seen == r.isVisible) continue;
					r.isVisible = seen;
					// Unity sends these messages to the renderer object's scripts whether or not
					// they were awoken. This stub skips any behaviour not yet awoken.
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) if (mb.awoken) callMessage(mb, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false);
				}
		}

		/// <summary>What Unity does at the end of a frame: pending Destroy calls, then a requested scene load.</summary>
		static void endOfFrame() {
			destroyDue();
			Input.endFrame();
			SceneManagement.SceneManager.loadPending();
		}

		static void destroyDue() {
			foreach (var d in pendingDestroys.Where(d => d.time <= Time.time + 1e-5f).ToList()) {
				pendingDestroys.Remove(d);
				destroyNow(d.target);
			}
		}

		internal static void unloadScene() {
			foreach (GameObject go in liveObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList()) destroyNow(go);
		}
	}
}
