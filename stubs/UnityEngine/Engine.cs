// Stand-in for the Unity engine's player loop: the scene's objects, lifecycle calls, messages by name, coroutines, destruction and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;
		internal static int frame;
		static readonly Dictionary<string, int> levelIndex = new Dictionary<string, int>();

		internal static void Reset()
		{
			objects.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			pendingLevel = null; frame = 0; methodCache.Clear();
		}

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.inAsset).ToList(); }

		static IEnumerable<Behaviour> ActiveBehaviours()
		{
			return LiveObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Behaviour>().ToList())
				.Where(b => b.enabled && !b.destroyed).ToList();
		}

		// ---------------------------------------------------------------- the frame
		internal static void Frame(float dt)
		{
			frame++;
			Time.Advance(dt);
			Input.NextFrame();
			GuiMouse.Step();
			foreach (var b in ActiveBehaviours()) StartIfNeeded(b);
			foreach (var b in ActiveBehaviours()) { StartIfNeeded(b); if (Live(b)) Call(b, "Update"); }
			RunCoroutines(false);
			foreach (var b in ActiveBehaviours()) if (Live(b) && b.started) Call(b, "LateUpdate");
			// FixedUpdate runs here once a frame, after LateUpdate, with the frame's scaled
			// deltaTime. Unity runs it zero or more times per frame on a fixed step, before
			// Update.
			foreach (var b in ActiveBehaviours()) if (Live(b) && b.started) Call(b, "FixedUpdate");
			PhysicsWorld.Step(Time.deltaTime);
			RunCoroutines(true);
			ProcessDestroy();
			if (pendingLevel != null) LoadNow();
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void StartIfNeeded(Behaviour b)
		{
			if (b.started || !Live(b)) return;
			b.started = true;
			Call(b, "Start");
		}

		// ---------------------------------------------------------------- lifecycle
		internal static void Awake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.awakened || b.destroyed) return;
			b.awakened = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var g in go.transform.Walk().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList())
				foreach (var c in g.components.ToList())
				{
					var b = c as Behaviour;
					if (b == null) continue;
					if (!b.awakened) Awake(b);
					else if (b.enabled) Call(b, "OnEnable");
				}
		}

		internal static void Deactivate(GameObject g)
		{
			coroutines.RemoveAll(co => co.owner.gameObject == g);
			foreach (var b in g.components.OfType<Behaviour>().ToList())
				if (b.awakened && b.enabled) Call(b, "OnDisable");
		}

		// ---------------------------------------------------------------- calls by name
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			string key = type.FullName + ":" + name + ":" + (hasValue ? value == null ? "null" : value.GetType().FullName : "-");
			if (methodCache.TryGetValue(key, out var found)) return found;
			MethodInfo noArg = null, oneArg = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0 && noArg == null) noArg = m;
					if (ps.Length == 1 && oneArg == null && hasValue &&
						(value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) oneArg = m;
				}
			return methodCache[key] = oneArg ?? noArg;
		}

		/// <summary>Calls a method by name on one behaviour; true if it had one that fits.</summary>
		internal static bool Call(Behaviour b, string name, object value = null, bool hasValue = false)
		{
			if (!(b is MonoBehaviour)) return false;
			var m = FindMethod(b.GetType(), name, value, hasValue);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void Message(IEnumerable<GameObject> targets, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (var g in targets.ToList())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
					if (!b.destroyed && Call(b, name, value, hasValue)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Sends an engine event to every behaviour of an object, enabled or not, as physics events are.
		/// An enabled behaviour that has not started yet starts first, as the engine starts it before its physics step.</summary>
		internal static void Event(GameObject g, string name, object value)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
			{
				StartIfNeeded(b);
				if (!b.destroyed) Call(b, name, value, true);
			}
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			co.wait = null;
			co.lastFrame = frame;
			try
			{
				while (co.stack.Count > 0)
				{
					var top = co.stack.Peek();
					if (!top.MoveNext()) { co.stack.Pop(); continue; }
					object y = top.Current;
					if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
					if (y is Coroutine inner && inner.done) continue;
					if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
					co.wait = y ?? Coroutine.NextFrame;
					return;
				}
			}
			catch (Exception e) { Debug.LogException(e); }
			co.done = true;
			coroutines.Remove(co);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToList())
			{
				if (!coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				bool ready;
				if (co.wait is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame || co.lastFrame == frame) ready = false;
				else if (co.wait is WaitForSeconds) ready = Time.time >= co.resumeAt;
				else if (co.wait is Coroutine inner) ready = inner.done;
				else ready = true;
				if (ready) Resume(co);
			}
		}

		// ---------------------------------------------------------------- cloning
		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeFlag = source.activeFlag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			if (parent != null) clone.transform.SetParent(parent, false);
			foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
				map[c] = clone.AddComponentSilently(c.GetType());
			foreach (var child in source.transform.children) CloneTree(child.gameObject, clone.transform, map);
			foreach (var c in source.components.Where(c => !c.destroyed)) CopyFields(c, (Component)map[c], map);
			return clone;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// Only public fields of the game's own types are copied to the clone. Unity's
					// Instantiate also copies private fields marked SerializeField, so such a
					// field keeps its default in this stub's clone.
					if (t.Namespace != "UnityEngine" && !f.IsPublic) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			// Each clone gets its own new Material here. Unity's Instantiate keeps the reference
			// to the same material asset.
			if (v is Material m) return new Material(m);
			if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (v is System.Array a && !(v is string))
			{
				var copy = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) copy.Add(CopyValue(e, map));
				return copy;
			}
			return v;
		}

		internal static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			for (var t = original.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// ---------------------------------------------------------------- destruction and levels
		static void ProcessDestroy()
		{
			var due = pendingDestroy.Where(p => p.Value <= Time.time).ToList();
			foreach (var p in due) pendingDestroy.Remove(p);
			foreach (var p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				bool wasActive = go.activeInHierarchy;
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToList()) DestroyComponent(c, wasActive);
				go.destroyed = true;
				var p = go.transform.parent;
				if (!ReferenceEquals(p, null)) p.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is Behaviour b && b.awakened)
			{
				if (active && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == (object)c);
			PhysicsWorld.Forget(c);
		}

		internal static void RequestLoad(string name) { pendingLevel = name; }

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (var go in objects.Where(g => ReferenceEquals(g.transform.parent, null) && !g.keepOnLoad && !g.isPrefab).ToList())
				DestroyNow(go);
			pendingDestroy.RemoveAll(p => Object.IsNull(p.Key));
			// A level's index is the order in which this run first loads it. Unity's loadedLevel,
			// and the number passed to OnLevelWasLoaded, are the scene's build index. For example,
			// the first level Program loads gets 0 here, whatever its build index would be.
			if (!levelIndex.ContainsKey(name)) levelIndex[name] = levelIndex.Count;
			Application.loadedLevelName = name;
			Application.loadedLevel = levelIndex[name];
			Application.onLoadLevel?.Invoke(name);
			foreach (var g in LiveObjects().Where(g => g.activeInHierarchy))
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
					Call(b, "OnLevelWasLoaded", levelIndex[name], true);
		}

		internal static void Broadcast(string name)
		{
			foreach (var g in LiveObjects().Where(g => g.activeInHierarchy))
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, name);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly object NextFrame = new object();
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}
}
