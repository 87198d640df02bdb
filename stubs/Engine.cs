// Stand-in for the Unity engine's object model and player loop: objects and components, the lifecycle
// messages found by name, coroutines, Invoke, SendMessage, Destroy, Instantiate, and the static Host
// through which a test or the example plays the engine's part (frames, keys, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>By reference, so lists of objects stay exact once some are destroyed.</summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destruction is immediate here: OnDisable and OnDestroy run and the object compares equal
		/// to null before Destroy returns, whereas Unity delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject) World.DestroyObject((GameObject)obj);
			else if (obj is Component) World.DestroyComponent((Component)obj);
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
			GameObject copy = World.Clone(source, position, rotation);
			if (original is Component) return (T)(Object)copy.GetComponent(original.GetType());
			return (T)(Object)copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool activeCached;
		bool active = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			World.objects.Add(this);
			activeCached = true;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (destroyed || active == value) return;
			active = value;
			World.Refresh(this);
		}

		internal void SetActiveQuietly(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is Transform)
			{
				// A RectTransform takes the place of the plain Transform, keeping its place and children.
				((Transform)c).TakeOver(transform);
				components[0] = c;
				return c;
			}
			components.Add(c);
			if (activeInHierarchy) World.Activate(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }

		/// <summary>Components on this object and its descendants that are active in the hierarchy.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T) found.Add((T)(object)c);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, found);
		}

		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				MethodInfo m = mb == null ? null : World.FindMethod(mb.GetType(), methodName, 0);
				if (m == null) continue;
				received = true;
				World.Call(mb, m, null);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			// Only an exact match on the object's own name is found; unlike Unity's
			// GameObject.Find, a name containing '/' is not read as a path through parents.
			foreach (GameObject go in World.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, enabledCached;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy && !destroyed) World.SetEnabled(this, value);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int readyFrame;
		internal double readyTime, readyRealTime;
		internal bool atEndOfFrame;
		internal Coroutine waitingOn;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>Finds the method by name; value is passed only where it takes one parameter.
		/// A method returning void is called once; one returning IEnumerator runs as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = World.FindMethod(GetType(), methodName, 1) ?? World.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
			if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { World.Call(this, m, args); return null; }
			return World.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) { World.StopWhere(c => c.owner == this && c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { World.StopWhere(c => c.owner == this && ReferenceEquals(c.routine, routine)); }
		public void StopCoroutine(Coroutine routine) { World.StopWhere(c => c == routine); }
		public void StopAllCoroutines() { World.StopWhere(c => c.owner == this); }

		public void Invoke(string methodName, float time)
		{
			World.invokes.Add(new World.Invocation { owner = this, method = methodName, at = World.time + time });
		}
	}

	/// <summary>The engine's part, for the example and the tests: frames, keys and a clean world.</summary>
	public static class Host
	{
		/// <summary>1/64 s is exact in binary, so frame times add up without drift.</summary>
		public const float DefaultDeltaTime = 1f / 64f;

		/// <summary>Exceptions thrown by scripts, logged and kept as the engine does, the run going on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Frame(float deltaTime = DefaultDeltaTime) { World.RunFrame(deltaTime); }

		/// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
		public static void Run(float seconds, float deltaTime = DefaultDeltaTime)
		{
			int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < frames; i++) World.RunFrame(deltaTime);
		}

		/// <summary>Runs frames until the condition holds or the seconds pass; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds, float deltaTime = DefaultDeltaTime)
		{
			for (float t = 0; t < seconds; t += deltaTime)
			{
				if (condition()) return true;
				World.RunFrame(deltaTime);
			}
			return condition();
		}

		/// <summary>Runs one frame in which the key is down.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
			try { World.RunFrame(DefaultDeltaTime); }
			finally { Input.keysDown.Clear(); }
		}

		/// <summary>Unloads every object, persistent ones too, and clears time, saved values and plug-in state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in World.objects.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
			World.objects.Clear();
			World.coroutines.Clear();
			World.invokes.Clear();
			World.frame = 0; World.time = 0; World.levelTime = 0; World.realTime = 0; World.inFrame = false;
			Time.timeScale = 1f; Time.deltaTime = 0; Time.unscaledDeltaTime = 0;
			Application.loadedLevelName = ""; Application.pendingLoad = false;
			PlayerPrefs.DeleteAll();
			Input.keysDown.Clear();
			Random.InitState(0);
			QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
			Screen.width = 720; Screen.height = 1280;
			Analytics.Analytics.SentEvents.Clear();
			Exceptions.Clear();
			DarkTonic.MasterAudio.MasterAudio.ResetStandIn();
			EasyTouch.ResetStandIn();
			AndroidStandIn.ResetStandIn();
		}
	}

	/// <summary>The scene's objects and the player loop.</summary>
	internal static class World
	{
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal double at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int frame;
		internal static double time, levelTime, realTime;
		internal static bool inFrame, endOfFramePhase;
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			string key = type.FullName + ":" + name + ":" + parameterCount;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) { found = m; break; }
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a script method; an IEnumerator result runs as a coroutine; a throw is logged.</summary>
		internal static void Call(Behaviour b, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)result, m.Name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Message(Behaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m != null) Call(b, m, null);
		}

		internal static void Report(Exception e)
		{
			Host.Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- activation ----

		/// <summary>Brings every object under root in line with its activity: Awake and OnEnable on
		/// becoming active, OnDisable and stopped coroutines on becoming inactive; parents first.</summary>
		internal static void Refresh(GameObject root)
		{
			bool now = root.activeInHierarchy;
			if (now != root.activeCached)
			{
				root.activeCached = now;
				foreach (Component c in root.components.ToArray())
				{
					if (root.destroyed || root.activeInHierarchy != now) return;
					if (now) Activate(c);
					else Deactivate(c);
				}
			}
			foreach (Transform child in root.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
			if (b.enabled && !b.enabledCached && !b.destroyed && b.gameObject.activeInHierarchy) SetEnabled(b, true);
		}

		static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			StopWhere(co => co.owner == b);
			if (b.enabledCached) SetEnabled(b, false);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabledCached == value) return;
			b.enabledCached = value;
			Message(b, value ? "OnEnable" : "OnDisable");
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				StopWhere(co => co.owner == b);
				if (b.enabledCached) SetEnabled(b, false);
				if (b.awoken) Message(b, "OnDestroy");
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive"); return null; }
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopWhere(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in coroutines) if (match(co)) co.done = true;
			coroutines.RemoveAll(co => co.done);
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (co.done) return;
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object wait = co.routine.Current;
			co.readyFrame = frame + 1;
			co.readyTime = co.readyRealTime = 0;
			co.atEndOfFrame = false;
			co.waitingOn = null;
			if (wait is WaitForSeconds) co.readyTime = time + ((WaitForSeconds)wait).seconds;
			else if (wait is WaitForSecondsRealtime) co.readyRealTime = realTime + ((WaitForSecondsRealtime)wait).seconds;
			else if (wait is WaitForEndOfFrame)
			{
				co.atEndOfFrame = true;
				co.readyFrame = inFrame && !endOfFramePhase ? frame : frame + 1;
			}
			else if (wait is Coroutine) co.waitingOn = (Coroutine)wait;
			else if (wait is IEnumerator) co.waitingOn = StartCoroutine(co.owner, (IEnumerator)wait, null);
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.atEndOfFrame != endOfFrame || frame < co.readyFrame || time < co.readyTime || realTime < co.readyRealTime) continue;
				if (co.waitingOn != null && !co.waitingOn.done) continue;
				Step(co);
			}
		}

		// ---- the player loop ----

		static IEnumerable<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is Behaviour) list.Add((Behaviour)c);
			return list;
		}

		static bool Running(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// FixedUpdate, OnGUI and physics callbacks are never sent from this loop, unlike Unity's
		/// player loop; only Start, Update, Invoke calls, coroutines, LateUpdate and OnRenderObject
		/// run.
		/// </summary>
		internal static void RunFrame(float deltaTime)
		{
			frame++;
			inFrame = true;
			endOfFramePhase = false;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			realTime += deltaTime;
			levelTime += Time.deltaTime;
			try
			{
				bool startedAny = true;
				while (startedAny)
				{
					startedAny = false;
					foreach (Behaviour b in Live())
						if (!b.started && Running(b)) { b.started = true; startedAny = true; Message(b, "Start"); }
				}
				foreach (Behaviour b in Live()) if (b.started && Running(b)) Message(b, "Update");
				foreach (Invocation inv in invokes.ToArray())
				{
					if (time < inv.at) continue;
					invokes.Remove(inv);
					MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
					if (!inv.owner.destroyed && m != null) Call(inv.owner, m, null);
				}
				ResumeCoroutines(false);
				foreach (Behaviour b in Live()) if (b.started && Running(b)) Message(b, "LateUpdate");
				foreach (Behaviour b in Live()) if (Running(b)) Message(b, "OnRenderObject");
				endOfFramePhase = true;
				ResumeCoroutines(true);
			}
			finally { inFrame = false; endOfFramePhase = false; }
			if (Application.pendingLoad) UnloadScene();
		}

		internal static void UnloadScene()
		{
			Application.pendingLoad = false;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.persistent) Object.Destroy(go);
			levelTime = 0;
		}

		// ---- Instantiate ----

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, null, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.activeCached = false;
			Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			go.SetActiveQuietly(source.activeSelf);
			go.layer = source.layer;
			go.activeCached = false;
			map[source] = go;
			Transform t = go.transform;
			if (source.transform is RectTransform) t = go.AddComponent<RectTransform>();
			t.CopyLocal(source.transform);
			map[source.transform] = t;
			if (parent != null) t.SetParentQuietly(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>
		/// Every instance field is copied, private and unserialized ones too, and a field holding a
		/// List, an array of plain values or another non-engine reference ends up shared by
		/// original and clone; Unity's Instantiate carries over only serialized fields and gives
		/// the clone its own copies of them.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					Object o = value as Object;
					Array array = value as Array;
					Object mapped;
					if (o is object && map.TryGetValue(o, out mapped)) value = mapped;
					else if (value is Material && from is Renderer) value = new Material((Material)value);
					else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array a = (Array)array.Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						value = a;
					}
					f.SetValue(to, value);
				}
		}
	}

	public static class Time
	{
		public static float time { get { return (float)World.time; } }
		public static float timeSinceLevelLoad { get { return (float)World.levelTime; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		internal static bool pendingLoad;
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>There are no scene files: records the name and unloads the old scene's objects at the
		/// end of the frame (at once outside a frame); the level's time starts again.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			pendingLoad = true;
			if (!World.inFrame) World.UnloadScene();
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		/// <summary>
		/// A key reads as down only during a frame run by Host.PressKey; no real keyboard is read.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to the process's standard output and error streams rather than to Unity's
		/// console.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only int values can be stored, and they are lost on Reset or when the process ends,
		/// whereas Unity keeps saved values between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
