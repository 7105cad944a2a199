// Stand-in of the Unity engine: scenes (a scene = a root object holding its controller). Plain implementation, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	internal class SceneData { public string name; public bool loaded; }

	public struct Scene
	{
		internal SceneData d;
		internal Scene(SceneData d) { this.d = d; }
		public string name => d?.name;
		public bool isLoaded => d != null && d.loaded;
	}

	public static class SceneManager
	{
		internal static SceneData active;
		static SceneData dontDestroy;
		static List<SceneData> loaded = new();
		static List<Action> queue = new();

		internal static void InternalReset()
		{
			loaded.Clear(); queue.Clear();
			dontDestroy = new SceneData { name = "DontDestroyOnLoad", loaded = true };
			active = new SceneData { name = "", loaded = true };
			loaded.Add(active);
		}

		public static Scene GetActiveScene() => new Scene(active);
		public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name));
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded) return false;
			active = scene.d;
			return true;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => queue.Add(() => Load(sceneName, mode));
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var op = new AsyncOperation();
			queue.Add(() => { Load(sceneName, mode); op.done = true; });
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			queue.Add(() =>
			{
				var d = loaded.FirstOrDefault(s => s.name == sceneName);
				if (d != null) Unload(d);
				op.done = true;
			});
			return op;
		}

		internal static void ProcessPending()
		{
			var q = queue.ToArray();
			queue.Clear();
			foreach (var a in q) a();
		}

		internal static void MoveToDontDestroy(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.sceneData = dontDestroy;
		}

		static void Unload(SceneData d)
		{
			foreach (var g in EngineLoop.objects.Where(g => g.transform.parent == null && g.sceneData == d).ToArray()) EngineLoop.DestroyNow(g, false);
			EngineLoop.Sweep();
			d.loaded = false;
			loaded.Remove(d);
		}

		static void Load(string name, LoadSceneMode mode)
		{
			EngineLoop.Print("[frame " + EngineLoop.Frame + "] load scene " + name + " (" + mode + ")");
			EngineLoop.SceneLoads.Add(name);
			var d = new SceneData { name = name, loaded = true };
			if (mode == LoadSceneMode.Single)
			{
				foreach (var s in loaded.ToArray()) Unload(s);
				active = d;
				Time.LevelLoaded();
			}
			loaded.Add(d);
			if (mode == LoadSceneMode.Single)
			{
				var cam = new GameObject("Main Camera") { tag = "MainCamera" };
				cam.transform.position = new Vector3(0, 1, -10);
				cam.AddComponent<Camera>();
				var light = new GameObject("Directional Light");
				light.transform.SetPositionAndRotation(new Vector3(0, 3, 0), Quaternion.Euler(50, -30, 0));
				light.AddComponent<Light>().type = LightType.Directional;
			}
			var o = EngineLoop.options;
			var type = o.Game?.GetType(o.Controllers.TryGetValue(name, out var c) ? c : name);
			if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
			{
				EngineLoop.Print("scene " + name + " has no controller");
				return;
			}
			var root = new GameObject(name);
			root.sceneData = d;
			root.AddComponent(type);
		}
	}
}
