// Stand-in for the Unity engine (the player loop, Time, messages, coroutines, Instantiate): written from this game's calls; renders nothing, plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Inside FixedUpdate this still gives the frame's time, whereas Unity returns
		/// Time.fixedTime there.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		internal static float frameDelta;
	}

	/// The host's frame driver: what the engine's player loop does, run by a test or the example.
	public static class Engine {
		public const float FrameTime = 0.02f;
		public static event Action FixedStep;
		public static event Action FrameStep;
		public static event Action FrameEnd;
		public static event Action Resetting;
		/// Exceptions thrown by game code inside engine callbacks (Unity logs them and goes on).
		public static readonly List<Exception> errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static bool inFixedStep;
		static double fixedAccumulator;
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal class Invocation { public MonoBehaviour target; public string method; public float due; public float rate; }

		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); errors.Clear();
			Time.time = 0f; Time.frameCount = 0; Time.frameDelta = 0f; Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; fixedAccumulator = 0;
			Resetting?.Invoke();
		}

		public static List<T> All<T>() where T : Component {
			var list = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			return list;
		}

		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }

		static void Frame() {
			Time.frameCount++;
			// Every frame lasts exactly FrameTime of unscaled time here, whereas Unity measures
			// the real duration of each frame.
			Time.unscaledDeltaTime = FrameTime;
			Time.frameDelta = FrameTime * Time.timeScale;
			Time.time += Time.frameDelta;
			CallStarts();
			fixedAccumulator += Time.frameDelta;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6) {
				fixedAccumulator -= Time.fixedDeltaTime;
				inFixedStep = true;
				foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate", null);
				Guard(FixedStep);
				inFixedStep = false;
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null);
			foreach (Invocation inv in invokes.ToArray()) {
				if (Time.time + 1e-5f < inv.due || !invokes.Contains(inv)) continue;
				if (inv.rate < 0f) invokes.Remove(inv); else inv.due += inv.rate > 0f ? inv.rate : Time.frameDelta;
				// When no method of that name matches, Call returns false and nothing is logged,
				// whereas Unity logs an error that the invoked method couldn't be called.
				if (inv.target) Call(inv.target, inv.method, null);
				else invokes.Remove(inv);
			}
			StepRoutines(c => c.waitFor == null || (c.waitFor is WaitForSeconds && Time.time + 1e-5f >= c.resumeAt) || (c.waitFor is Coroutine other && other.done));
			Guard(FrameStep);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate", null);
			StepRoutines(c => c.waitFor is WaitForEndOfFrame, true);   // also those that began waiting this frame
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray()) {
				if (Time.time + 1e-5f < d.Value) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Guard(FrameEnd);
		}

		static void Guard(Action a) {
			try { a?.Invoke(); } catch (Exception e) { Report(e); }
		}
		static void Report(Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			errors.Add(e);
			Debug.LogError(e.ToString());
		}

		static List<MonoBehaviour> Behaviours() {
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}
		static void CallStarts() {
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start", null); }
		}

		// ---- lifecycle ----
		internal static void Activate(MonoBehaviour mb) {
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb.enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy && !mb.destroyed) { mb.enableCalled = true; Call(mb, "OnEnable", null); }
		}
		internal static void Deactivate(MonoBehaviour mb) {
			if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable", null); }
		}
		internal static void ChangeActive(Transform root, Action change) {
			var before = new List<KeyValuePair<GameObject, bool>>();
			Walk(root, t => before.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy)), true);
			change();
			foreach (KeyValuePair<GameObject, bool> e in before) {
				bool now = e.Key.activeInHierarchy;
				if (now == e.Value) continue;
				foreach (Component c in e.Key.components.ToArray()) {
					if (!(c is MonoBehaviour mb)) continue;
					if (now) Activate(mb);
					else {
						Deactivate(mb);
						foreach (Coroutine co in mb.coroutines.ToArray()) StopRoutine(co);
					}
				}
			}
		}
		internal static void Walk(Transform t, Action<Transform> visit, bool includeInactive) {
			visit(t);
			foreach (Transform c in t.children.ToArray())
				if (includeInactive || c.gameObject.activeSelf) Walk(c, visit, includeInactive);
		}

		internal static void DestroyNow(Object obj) {
			if (!obj) return;
			if (obj is GameObject go) {
				bool wasActive = go.activeInHierarchy;
				var all = new List<GameObject>();
				Walk(go.transform, t => all.Add(t.gameObject), true);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb) { if (wasActive && mb.enableCalled) Deactivate(mb); }
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				go.transform.parentTransform = null;
				MarkDestroyed(go);
			} else if (obj is Component comp && !(obj is Transform)) {
				if (comp is MonoBehaviour mb) {
					if (mb.enableCalled) Deactivate(mb);
					if (mb.awoken) Call(mb, "OnDestroy", null);
					foreach (Coroutine co in mb.coroutines.ToArray()) StopRoutine(co);
					invokes.RemoveAll(i => i.target == mb);
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			} else obj.destroyed = true;
		}
		static void MarkDestroyed(GameObject go) {
			foreach (Transform c in go.transform.children.ToArray()) MarkDestroyed(c.gameObject);
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour mb) { foreach (Coroutine co in mb.coroutines.ToArray()) StopRoutine(co); invokes.RemoveAll(i => i.target == mb); }
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- messages ----
		internal static MethodInfo[] Methods(Type type, string name) {
			string key = type.FullName + "/" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) list.Add(m);
			return methodCache[key] = list.ToArray();
		}
		internal static MethodInfo FindMethod(Type type, string name, object value) {
			MethodInfo[] all = Methods(type, name);
			if (value != null)
				foreach (MethodInfo m in all) if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) return m;
			foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
			foreach (MethodInfo m in all) if (m.GetParameters().Length == 1 && value == null) return m;
			return null;
		}
		/// Calls a message on a behaviour as Unity does: a method returning IEnumerator becomes a coroutine.
		internal static bool Call(MonoBehaviour mb, string name, object value) {
			MethodInfo m = FindMethod(mb.GetType(), name, value);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && value == null) {
				Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ". Calling function " + name + " with no parameters but the function requires 1.");
				return true;
			}
			try {
				object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) StartRoutine(mb, routine, name);
			} catch (Exception e) { Report(e); }
			return true;
		}
		internal static void Deliver(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && Call(mb, name, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			owner.coroutines.Add(co);
			routines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopRoutine(Coroutine co) {
			co.done = true;
			routines.Remove(co);
			co.owner.coroutines.Remove(co);
		}
		static void Advance(Coroutine co) {
			co.lastFrame = Time.frameCount;
			bool more;
			try { more = co.routine.MoveNext(); } catch (Exception e) { Report(e); more = false; }
			if (co.done) return;
			if (!more) { StopRoutine(co); return; }
			object y = co.routine.Current;
			if (y is IEnumerator nested) y = StartRoutine(co.owner, nested, null);
			co.waitFor = y is YieldInstruction ? y : null;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}
		static void StepRoutines(Predicate<Coroutine> ready, bool sameFrame = false) {
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && (sameFrame || co.lastFrame != Time.frameCount) && ready(co)) Advance(co);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldSpace) {
			if (original is GameObject || original is Component) {
				GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
				var map = new Dictionary<object, object>();
				GameObject copy = CopyTree(source, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform)) CopyFields((Component)pair.Value, c, map);
				copy.name = source.name + "(Clone)";
				Transform t = copy.transform;
				if (parent != null) t.SetParent(parent, worldSpace);
				if (position.HasValue) t.position = position.Value;
				if (rotation.HasValue) t.rotation = rotation.Value;
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Value is Component c) c.OnCloned((Component)pair.Key);
				Walk(t, x => { if (x.gameObject.activeInHierarchy) foreach (Component c in x.gameObject.components.ToArray()) if (c is MonoBehaviour mb) Activate(mb); }, false);
				return original is GameObject ? copy : (Object)map[original];
			}
			Object asset = original.ShallowCopy();
			asset.name = original.name + "(Clone)";
			return asset;
		}
		static GameObject CopyTree(GameObject source, Dictionary<object, object> map) {
			var copy = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component n = c.GetType().Assembly == typeof(Engine).Assembly ? (Component)c.ShallowCopy() : (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = copy;
				n.destroyed = false;
				if (n is MonoBehaviour mb) { mb.awoken = mb.enableCalled = mb.started = false; mb.coroutines = new List<Coroutine>(); }
				if (n is Behaviour b && c is Behaviour cb) b.enabled = cb.enabled;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) {
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			copy.activeFlag = source.activeFlag;
			return copy;
		}
		/// Copies the fields Unity serializes (public or [SerializeField]) of a game script; engine parts copy all.
		static void CopyFields(Component target, Component source, Dictionary<object, object> map) {
			bool engineType = source.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.DeclaringType.Assembly == typeof(Engine).Assembly && !engineType) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engineType && (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
		}
		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (v is Array a) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			Type type = v.GetType();
			if (type.IsClass && !(v is string) && type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate)) {
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			// Any other reference, such as a Dictionary or a class without [Serializable], ends up
			// shared by the original and the clone. Unity does not serialize such a field of a
			// game script, so there the clone keeps whatever its own initializer gives.
			return v;
		}
	}
}
