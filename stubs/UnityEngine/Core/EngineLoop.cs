// Stand-in of the Unity engine: the frame loop, object registry and destruction. Plain implementation, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class EngineOptions
	{
		public string PrefsPath, Input, ResourcesPath;
		public int ScreenW = 1280, ScreenH = 720;
		public Assembly Game;
		public Dictionary<string, string> Controllers = new();
		public Action<string> Output = Console.WriteLine;
	}

	public static class EngineLoop
	{
		internal static EngineOptions options = new();
		internal static List<GameObject> objects = new();
		internal static List<MonoBehaviour> behaviours = new();
		internal static bool buildingTemplate;
		static List<(Object o, float t)> pending = new();

		public static int Frame => Time.frameCount;
		public static bool QuitRequested { get; internal set; }
		public static int Errors { get; internal set; }
		public static int Exceptions { get; internal set; }
		public static List<string> SceneLoads { get; } = new();

		internal static void Print(string s) => options.Output?.Invoke(s);

		public static void Reset(EngineOptions o)
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			options = o;
			objects.Clear(); behaviours.Clear(); pending.Clear(); Coroutines.all.Clear(); SceneLoads.Clear();
			QuitRequested = false; Errors = Exceptions = 0;
			Time.Reset();
			Screen.width = o.ScreenW; Screen.height = o.ScreenH;
			Input.InternalLoad(o.Input);
			PlayerPrefs.Load(o.PrefsPath ?? Environment.GetEnvironmentVariable("UNITY_PREFS"));
			Resources.InternalReset();
			SceneManager.InternalReset();
			Physics.InternalReset();
			GUI.InternalReset();
			Random.InternalReset();
			Networking.UnityWebRequest.InternalReset();
		}

		public static void Step()
		{
			long start = Stopwatch.GetTimestamp();
			Time.Advance();
			SceneManager.ProcessPending();
			for (int n = 0; n < 100; n++)
			{
				var fresh = behaviours.Where(m => !m.started && m.awoken && !m.destroyed && m.enabled && m.go.activeInHierarchy).ToList();
				if (fresh.Count == 0) break;
				foreach (var m in fresh)
				{
					if (m.started || m.destroyed) continue;
					m.started = true;
					if (Messages.Call(m, "Start") is IEnumerator e) m.StartCoroutine(e);
				}
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Safe(() => Physics.InternalStep(Time.fixedDeltaTime));
				Coroutines.Run(1);
			}
			Input.BeginFrame(Frame);
			Each("Update");
			Coroutines.Run(0);
			Each("LateUpdate");
			Safe(GUI.InternalBeginFrame);
			Each("OnGUI");
			Safe(GUI.InternalEndFrame);
			var due = pending.Where(p => p.t <= Time.time).ToList();
			pending.RemoveAll(p => p.t <= Time.time);
			foreach (var p in due) DestroyNow(p.o, false);
			Sweep();
			// as in the player, a frame takes its 0.02 s of real time while a web request is in flight
			WaitForRequests(start, 0.02);
		}

		// Waits until no web request is in flight, or until the given real time since start has passed.
		public static void WaitForRequests(long start, double seconds)
		{
			while (Volatile.Read(ref Networking.UnityWebRequest.inFlight) > 0 && Stopwatch.GetElapsedTime(start).TotalSeconds < seconds) Thread.Sleep(1);
		}

		static void Safe(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		static void Each(string msg)
		{
			foreach (var m in behaviours.ToArray())
				if (m.started && !m.destroyed && m.enabled && m.go.activeInHierarchy && Messages.Has(m, msg)) Messages.Call(m, msg);
		}

		internal static void Register(GameObject g) { objects.Add(g); g.sceneData = SceneManager.active; }

		internal static void Added(MonoBehaviour m)
		{
			behaviours.Add(m);
			if (!m.go.activeInHierarchy) return;
			Wake(m);
		}

		static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Messages.Call(m, "Awake"); }
			if (m.enabled && !m.destroyed && m.go.activeInHierarchy) Messages.Call(m, "OnEnable");
		}

		internal static void ActivationChanged(GameObject g, bool on)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed)
				{
					if (on) Wake(m);
					else if (m.awoken) { if (m.enabled) Messages.Call(m, "OnDisable"); Coroutines.StopAll(m); }
				}
			foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.self) ActivationChanged(k.gameObject, on);
		}

		internal static void Destroy(Object o, float t)
		{
			if (o is not null && !o.destroyed) pending.Add((o, Time.time + t));
		}

		internal static void Sweep() { objects.RemoveAll(g => g.destroyed); behaviours.RemoveAll(m => m.destroyed); }

		internal static void DestroyNow(Object o, bool sweep = true)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) ActivationChanged(g, false);
				g.transform.p?.kids.Remove(g.transform);
				Kill(g);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour m && m.awoken && m.enabled && m.go.activeInHierarchy) Messages.Call(m, "OnDisable");
				Remove(c);
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
			if (sweep) Sweep();
		}

		static void Kill(GameObject g)
		{
			foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
			foreach (var c in g.comps.ToArray()) Remove(c);
			g.destroyed = true;
		}

		static void Remove(Component c)
		{
			if (c is MonoBehaviour m)
			{
				if (m.awoken) Messages.Call(m, "OnDestroy");
				Coroutines.StopAll(m);
			}
			if (!c.go.template) c.InternalOnRemoved();
			c.destroyed = true;
		}
	}
}
