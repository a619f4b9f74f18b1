// Stands in for the engine's player loop: object registry, lifecycle messages, scene loading, and the host's hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), Func<object, object>> calls = new Dictionary<(Type, string), Func<object, object>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> named = new Dictionary<(Type, string), MethodInfo[]>();
		static int building;
		static int pendingLevel = -1;

		public static bool QuitRequested;

		public static string DataPath = "save";

		public static int LoadedLevel { get; private set; } = -1;

		public static IReadOnlyList<GameObject> AllObjects { get { return objects; } }

		public static void RegisterLevel(int index, Action build) { levels[index] = build; }

		internal static void Register(GameObject go) { objects.Add(go); }

		public static void MakeAsset(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				t.go.isAsset = true;
				objects.Remove(t.go);
			}
		}

		public static void Build(Action build)
		{
			building++;
			try {
				build();
			} finally {
				building--;
			}
			if (building == 0) foreach (GameObject go in objects.ToArray()) Refresh(go, false);
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.destroyed) DestroyNow(go);
			LoadedLevel = index;
			Action build;
			if (levels.TryGetValue(index, out build)) Build(build);
			else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void RequestLevel(int index) { pendingLevel = index; }

		public static void Frame(float dt)
		{
			Time.Advance(dt);
			foreach (Behaviour b in pendingStarts.ToArray()) {
				if (b.destroyed || b.started) {
					pendingStarts.Remove(b);
					continue;
				}
				if (!b.isActiveAndEnabled) continue;
				b.started = true;
				pendingStarts.Remove(b);
				object result = Call(b, "Start");
				if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			CallAll("Update");
			Coroutines.Resume(false);
			CallAll("LateUpdate");
			Renderer.EngineVisibilityPass();
			GUI.EngineBeginFrame();
			CallAll("OnGUI");
			Coroutines.Resume(true);
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray()) {
				if (d.Value > Time.time) continue;
				pendingDestroys.Remove(d);
				if (!d.Key.destroyed) DestroyNow(d.Key);
			}
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		static void CallAll(string method)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.enabledFlag && Has(b.GetType(), method) && b.go.activeInHierarchy) Call(b, method);
		}

		internal static void Refresh(GameObject go, bool recurse = true)
		{
			if (building > 0 || go.isAsset || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (!behaviours.Contains(b)) behaviours.Add(b);
				if (active) {
					if (!b.awoken) {
						b.awoken = true;
						Call(b, "Awake");
					}
					if (b.enabledFlag && !b.onEnableCalled && b.go.activeInHierarchy) {
						b.onEnableCalled = true;
						Call(b, "OnEnable");
						if (!b.started && !pendingStarts.Contains(b)) pendingStarts.Add(b);
					} else if (!b.enabledFlag && b.onEnableCalled) {
						b.onEnableCalled = false;
						Call(b, "OnDisable");
					}
				} else {
					if (b.onEnableCalled) {
						b.onEnableCalled = false;
						Call(b, "OnDisable");
					}
					if (b is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			}
			if (recurse) foreach (Transform child in go.transform.children.ToArray()) Refresh(child.go, true);
		}

		internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parentTr != null) go.transform.parentTr.children.Remove(go.transform);
				objects.Remove(go);
			} else if (obj is Component comp && !(obj is Transform)) {
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
			} else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null) {
				if (b.onEnableCalled) {
					b.onEnableCalled = false;
					Call(b, "OnDisable");
				}
				if (b.awoken) Call(b, "OnDestroy");
				if (b is MonoBehaviour mb) mb.StopAllCoroutines();
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		static bool Has(Type type, string method) { return Compiled(type, method) != null; }

		internal static object Call(object target, string method)
		{
			Func<object, object> f = Compiled(target.GetType(), method);
			if (f == null) return null;
			try {
				return f(target);
			} catch (Exception e) {
				LogException(e);
				return null;
			}
		}

		static Func<object, object> Compiled(Type type, string method)
		{
			Func<object, object> f;
			if (calls.TryGetValue((type, method), out f)) return f;
			MethodInfo mi = null;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (mi != null) {
				ParameterExpression p = Expression.Parameter(typeof(object));
				Expression call = Expression.Call(Expression.Convert(p, type), mi);
				Expression body = mi.ReturnType == typeof(void) ? Expression.Block(call, Expression.Constant(null)) : Expression.Convert(call, typeof(object));
				f = Expression.Lambda<Func<object, object>>(body, p).Compile();
			}
			calls[(type, method)] = f;
			return f;
		}

		static MethodInfo[] Methods(Type type, string method)
		{
			MethodInfo[] found;
			if (named.TryGetValue((type, method), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == method && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) list.Add(mi);
			found = list.ToArray();
			named[(type, method)] = found;
			return found;
		}

		internal static bool TryCallNamed(object target, string method, object arg, out object result)
		{
			result = null;
			MethodInfo chosen = null;
			foreach (MethodInfo mi in Methods(target.GetType(), method)) {
				ParameterInfo[] ps = mi.GetParameters();
				if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) {
					chosen = mi;
					break;
				}
				if (ps.Length == 0 && chosen == null) chosen = mi;
			}
			if (chosen == null) return false;
			try {
				result = chosen.Invoke(target, chosen.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException ?? e);
			}
			return true;
		}

		internal static object CallNamed(object target, string method, object arg)
		{
			object result;
			TryCallNamed(target, method, arg, out result);
			return result;
		}

		internal static bool Send(GameObject go, string method, object arg)
		{
			if (!go.activeInHierarchy) return true;
			bool any = false;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is Behaviour) || c.destroyed) continue;
				object result;
				if (!TryCallNamed(c, method, arg, out result)) continue;
				any = true;
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			return any;
		}

		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This only adds up the dt passed to each frame, so it stands still during a frame and
		/// ignores real time between frames. In Unity it tracks the real time since startup.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
			time += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			frameCount++;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values that change only when something assigns them, whereas Unity
		/// reports the actual screen or window size in pixels.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		/// <summary>
		/// This is always true here, whereas Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		/// <summary>
		/// This gives Engine.DataPath, a plain relative path that the host may reassign, whereas
		/// Unity gives a platform-specific writable folder.
		/// </summary>
		public static string persistentDataPath { get { return Engine.DataPath; } }

		public static void LoadLevel(int index) { Engine.RequestLevel(index); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			// The engine writes the preferences to disk when the application quits.
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
