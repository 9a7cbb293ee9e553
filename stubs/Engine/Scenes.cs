// Unity stand-in (stubs/): SceneManager. Scenes are setups registered by the host (RegisterScene, stand-in only) that build objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	internal sealed class SceneData
	{
		internal readonly string name;
		internal SceneData(string name) { this.name = name; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> s_setups = new Dictionary<string, Action>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation unload)> s_pending = new List<(string, LoadSceneMode, AsyncOperation)>();
		internal static readonly List<SceneData> s_loaded = new List<SceneData>();
		internal static readonly SceneData s_ddol = new SceneData("DontDestroyOnLoad"), s_prefab = new SceneData(null), s_untitled = new SceneData("");
		static SceneData s_active, s_building;

		// Where new GameObjects go: the scene being built, else the active scene.
		internal static SceneData CreationScene => s_building ?? s_active ?? s_untitled;

		// Stand-in only: the setup that builds the scene's objects.
		public static void RegisterScene(string name, Action build) => s_setups[name] = build;
		// Stand-in only: loaded scenes in load order.
		public static List<string> GetLoadedSceneNames() => s_loaded.ConvertAll(s => s.name);

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!s_setups.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
			s_pending.Add((sceneName, mode, null));
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			s_pending.Add((sceneName, LoadSceneMode.Additive, op));
			return op;
		}

		// Start of a frame: requests made before it, in order.
		internal static void ApplyPending()
		{
			var ops = s_pending.ToArray();
			s_pending.Clear();
			foreach (var (name, mode, unload) in ops)
			{
				if (unload != null)
				{
					SceneData s = s_loaded.Find(x => x.name == name);
					if (s != null) Unload(s);
					unload.isDone = true;
				}
				else Load(name, mode);
			}
		}

		static void DestroyRoots(Predicate<SceneData> which)
		{
			foreach (GameObject go in EngineLoop.s_gameObjects.ToArray())
				if (!go.m_destroyed && go.transform.m_parent == null && which(go.m_scene)) EngineLoop.DestroyNow(go);
		}

		static void Unload(SceneData s)
		{
			DestroyRoots(x => x == s);
			s_loaded.Remove(s);
			if (s_active == s) s_active = s_loaded.Count > 0 ? s_loaded[0] : null;
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				DestroyRoots(x => x != s_ddol && x != s_prefab);
				s_loaded.Clear();
				s_active = null;
			}
			var scene = new SceneData(name);
			s_loaded.Add(scene);
			if (mode == LoadSceneMode.Single || s_active == null) s_active = scene;
			int first = EngineLoop.s_gameObjects.Count;
			s_building = scene;
			EngineLoop.s_suspend++;
			try { s_setups[name](); }
			finally { EngineLoop.s_suspend--; s_building = null; }
			// Scene values are set; now Awake/OnEnable, object by object in creation order.
			foreach (GameObject go in EngineLoop.s_gameObjects.GetRange(first, EngineLoop.s_gameObjects.Count - first))
				if (!go.m_destroyed) foreach (Component c in go.m_components.ToArray()) if (c is Behaviour b) EngineLoop.RefreshBehaviour(b);
		}

		internal static void ResetScenes()
		{
			s_pending.Clear();
			s_loaded.Clear();
			s_active = s_building = null;
		}
	}
}
