// Stand-in for Unity's player loop: scenes, frames, messages, coroutines, timers and layout.
// The console player registers the scenes, steps the frames and sets the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// LoadScene destroys every root and clears timers, then runs the registered builder while each
	/// new object joins roots, and then activates them. Frame runs Start for behaviours not yet
	/// started, then Update and LateUpdate, then due timers (which carry coroutines), then layout,
	/// then deferred destroys, and finally any scene change requested during the frame. Send caches
	/// the method it finds for each type and message name.
	/// </summary>
	public static class Engine
	{
		class Timer
		{
			public double due;
			public Component owner;
			public Action action;
		}

		public const float FrameTime = 1f / 60f;
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static bool quit;
		internal static double time;
		internal static bool building, makingPrefabs;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int pendingScene = -1;

		internal static void Created(GameObject go)
		{
			if (makingPrefabs) go.prefab = true;
			else roots.Add(go);
		}

		// Objects made inside build stay outside every scene: the player's prefabs.
		public static T Prefab<T>(Func<T> build)
		{
			makingPrefabs = true;
			try { return build(); }
			finally { makingPrefabs = false; }
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (stack.Count > 0)
			{
				var go = stack.Pop();
				if (go.destroyed || !go.activeSelf) continue;
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
			}
		}

		internal static void RequestScene(int index) => pendingScene = index;

		public static void LoadScene(int index)
		{
			foreach (var root in roots.ToList()) DestroyNow(root);
			roots.Clear();
			timers.Clear();
			destroying.Clear();
			Application.loadedLevel = index;
			building = true;
			try { scenes[index](); }
			finally { building = false; }
			foreach (var root in roots.ToList()) Activate(root);
		}

		internal static void Activate(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (var component in go.components.ToList())
			{
				if (!component.destroyed) component.Activated();
			}
			foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
		}

		public static void Frame()
		{
			var behaviours = StartAll();
			foreach (var behaviour in behaviours)
			{
				if (behaviour.started && Alive(behaviour)) Send(behaviour, "Update");
			}
			foreach (var behaviour in behaviours)
			{
				if (behaviour.started && Alive(behaviour)) Send(behaviour, "LateUpdate");
			}
			// Coroutines resume here, after every LateUpdate, whereas Unity resumes yield null and
			// WaitForSeconds after Update and before LateUpdate. Because At raises a zero delay to
			// half a frame and time only advances below, a timer never runs in the frame it was
			// set.
			foreach (var timer in timers.Where(t => t.due <= time).ToList())
			{
				timers.Remove(timer);
				if (timer.owner == null || !timer.owner.destroyed) Guard(timer.action);
			}
			foreach (var go in SceneObjects().ToList()) Layout(go);
			time += Time.deltaTime;
			foreach (var obj in destroying.ToList()) DestroyNow(obj);
			destroying.Clear();
			Input.EndFrame();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
				StartAll();
			}
		}

		// Start runs before the first input a new scene gets.
		static List<MonoBehaviour> StartAll()
		{
			var behaviours = SceneObjects().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours)
			{
				if (!behaviour.started && Alive(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			return behaviours;
		}

		static bool Alive(Behaviour behaviour) => !behaviour.destroyed && behaviour.isActiveAndEnabled;

		static void Layout(GameObject go)
		{
			var grid = go.GetComponent<GridLayoutGroup>();
			if (grid != null && grid.enabled)
			{
				grid.CalculateLayoutInputHorizontal();
				grid.Arrange();
			}
			var fitter = go.GetComponent<AspectRatioFitter>();
			if (fitter != null && fitter.enabled) fitter.Fit();
		}

		static void DestroyNow(Object obj)
		{
			if (obj is Component component && obj is not Transform)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			var go = obj as GameObject ?? (obj as Transform)?.gameObject;
			if (go == null || go.destroyed) return;
			go.transform.Attach(null);
			roots.Remove(go);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var component in go.components) component.destroyed = true;
			foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void At(float delay, Component owner, Action action) =>
			timers.Add(new Timer { due = time + Math.Max(delay, FrameTime / 2), owner = owner, action = action });

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			float delay = routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
			At(delay, owner, () =>
			{
				if (owner.gameObject.activeInHierarchy) Step(owner, routine);
			});
		}

		// Calls a message by name, private or public, as Unity does; what it throws is logged.
		public static void Send(Component target, string message)
		{
			var type = target.GetType();
			if (!methods.TryGetValue((type, message), out var method))
			{
				for (var t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, message)] = method;
			}
			if (method == null) return;
			Guard(() =>
			{
				var result = method.Invoke(target, null);
				if (result is IEnumerator routine) Step((MonoBehaviour)target, routine);
			});
		}

		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
		}
	}
}
