// Unity stand-in (stubs/): the frame loop (EngineLoop, stand-in only), Unity messages found by reflection, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static int frameCount;
		internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
		internal static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static int s_suspend;  // > 0 while a scene builds or a copy is made: messages wait

		// One frame: scene loads -> input edges -> Start -> Update -> coroutines -> LateUpdate -> Destroy.
		public static void RunFrame(float deltaTime)
		{
			frameCount++;
			Time.Advance(deltaTime);
			SceneManager.ApplyPending();
			Input.UpdateEdges();
			for (bool any = true; any;)
			{
				any = false;
				foreach (Behaviour b in s_behaviours.ToArray())
					if (!b.m_started && b.m_onEnabled)
					{
						any = b.m_started = true;
						object r = Messages.Call(b, Messages.Start);
						if (r is IEnumerator e && b.m_onEnabled) Coroutine.Start(b, e);
					}
			}
			CallAll(Messages.Update);
			foreach (Coroutine c in s_coroutines.ToArray()) if (c.Ready) c.Step();
			s_coroutines.RemoveAll(c => c.m_done);
			CallAll(Messages.LateUpdate);
			while (s_destroyQueue.Count > 0)
			{
				Object o = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Compact();
		}

		// Frames of 1/Application.targetFrameRate (30 when <= 0) until that much unscaled time has passed.
		public static void Run(float seconds)
		{
			for (double t = 0; t < seconds - 1e-6;)
			{
				float dt = 1f / (Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate);
				RunFrame(dt);
				t += dt;
			}
		}

		// Destroys every scene object (DontDestroyOnLoad too; prefab assets stay), forgets scenes, resets Time and Input, rereads PlayerPrefs.
		public static void Reset()
		{
			s_suspend = 0;
			s_destroyQueue.Clear();
			SceneManager.ResetScenes();
			foreach (GameObject go in s_gameObjects.ToArray())
				if (!go.m_destroyed && go.transform.m_parent == null && !go.IsPrefab) DestroyNow(go);
			Compact();
			s_coroutines.Clear();
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DropCache();
		}

		static void CallAll(int message)
		{
			foreach (Behaviour b in s_behaviours.ToArray())
				if (b.m_started && b.m_onEnabled) Messages.Call(b, message);
		}

		static void Compact()
		{
			s_gameObjects.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		// Brings the messages of go and its children up to date with their active/enabled state.
		internal static void Refresh(GameObject go)
		{
			if (s_suspend > 0) return;
			foreach (Component c in go.m_components.ToArray()) if (c is Behaviour b) RefreshBehaviour(b);
			foreach (Transform t in go.transform.m_children.ToArray()) Refresh(t.m_gameObject);
		}

		static bool Live(Behaviour b)
		{
			GameObject go = b.m_gameObject;
			return !b.m_destroyed && !go.m_destroying && go.activeInHierarchy && !go.IsPrefab;
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (s_suspend > 0 || b.m_destroyed || b.m_gameObject == null) return;
			if (!b.m_awoken && Live(b)) { b.m_awoken = true; Messages.Call(b, Messages.Awake); }
			bool live = Live(b);
			if (live && b.m_enabled && !b.m_onEnabled) { b.m_onEnabled = true; Messages.Call(b, Messages.OnEnable); }
			else if (!(live && b.m_enabled) && b.m_onEnabled) { b.m_onEnabled = false; Messages.Call(b, Messages.OnDisable); }
			if (!Live(b)) foreach (Coroutine c in b.m_coroutines.ToArray()) c.Stop();
		}

		internal static void QueueDestroy(Object o)
		{
			if ((object)o != null && !o.m_destroyed && !s_destroyQueue.Contains(o)) s_destroyQueue.Add(o);
		}

		// OnDisable then OnDestroy; afterwards the object compares equal to null.
		internal static void DestroyNow(Object o)
		{
			if (o.m_destroyed) return;
			if (o is GameObject go)
			{
				var all = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform t in all) t.m_gameObject.m_destroying = true;
				foreach (Transform t in all)
					foreach (Component c in t.m_gameObject.m_components.ToArray()) if (c is Behaviour b) RefreshBehaviour(b);
				foreach (Transform t in all)
				{
					foreach (Component c in t.m_gameObject.m_components.ToArray()) DestroyComponent(c);
					t.m_gameObject.m_destroyed = true;
				}
				go.transform.m_parent?.m_children.Remove(go.transform);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c is Behaviour b && b.m_onEnabled) { b.m_onEnabled = false; Messages.Call(b, Messages.OnDisable); }
				DestroyComponent(c);
				c.m_gameObject.m_components.Remove(c);
			}
			else
			{
				Messages.Call(o, Messages.OnDisable);
				Messages.Call(o, Messages.OnDestroy);
				o.m_destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			if (c is Behaviour b)
			{
				foreach (Coroutine co in b.m_coroutines.ToArray()) co.Stop();
				if (b.m_awoken) Messages.Call(b, Messages.OnDestroy);
			}
			c.m_destroyed = true;
		}
	}

	// Unity messages by name, any access, walking the type chain (a subclass's method hides the base's); cached per type.
	internal static class Messages
	{
		internal const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, OnDisable = 5, OnDestroy = 6;
		static readonly string[] s_names = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> s_cache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> s_sendCache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static MethodInfo Find(Type type, string name, bool oneArgument)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
				if (m == null && oneArgument)
					foreach (MethodInfo x in t.GetMethods(Flags))
						if (x.Name == name && x.GetParameters().Length == 1 && !x.IsGenericMethodDefinition) { m = x; break; }
				if (m != null) return m;
			}
			return null;
		}

		internal static object Call(Object o, int message)
		{
			Type type = o.GetType();
			if (!s_cache.TryGetValue(type, out MethodInfo[] ms))
			{
				ms = new MethodInfo[s_names.Length];
				for (int i = 0; i < ms.Length; i++) ms[i] = Find(type, s_names[i], false);
				s_cache[type] = ms;
			}
			// DoNotWrapExceptions lets a message's exception leave unwrapped, so one thrown in
			// Update ends RunFrame early; Unity logs it and goes on with the next behaviour.
			return ms[message]?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static MethodInfo FindSend(Type type, string name)
		{
			if (!s_sendCache.TryGetValue((type, name), out MethodInfo m)) s_sendCache[(type, name)] = m = Find(type, name, true);
			return m;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>
	/// Derives from YieldInstruction here; Unity's derives from CustomYieldInstruction, which is an
	/// IEnumerator, so in this stub it is not one.
	/// </summary>
	public class WaitForSecondsRealtime : YieldInstruction
	{
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	// Resumes after Update: yield null next frame, WaitForSeconds on scaled time, WaitForSecondsRealtime on unscaled time,
	// a nested IEnumerator or Coroutine when it has finished. Ends with its behaviour (destroyed or its object deactivated).
	public sealed class Coroutine : YieldInstruction
	{
		internal Behaviour m_owner;
		internal IEnumerator m_routine;
		internal bool m_done;
		object m_wait;
		int m_frame;
		double m_until;
		bool m_realtime;
		readonly List<Coroutine> m_waiters = new List<Coroutine>();

		Coroutine() { }

		internal static Coroutine Start(Behaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			var c = new Coroutine { m_owner = owner, m_routine = routine };
			owner.m_coroutines.Add(c);
			EngineLoop.s_coroutines.Add(c);
			c.Step();
			return c;
		}

		internal bool Ready
		{
			get
			{
				if (m_done || EngineLoop.frameCount <= m_frame) return false;
				if (m_wait != null) return m_wait is AsyncOperation op && op.isDone;
				return (m_realtime ? Time.s_unscaledTime : Time.s_time) >= m_until - 1e-5;
			}
		}

		internal void Step()
		{
			m_wait = null;
			while (!m_done)
			{
				bool more;
				// A routine that throws is stopped and the exception is rethrown to Start or
				// RunFrame; Unity logs it instead.
				try { more = m_routine.MoveNext(); }
				catch { Stop(); throw; }
				if (m_done) return;
				if (!more) { Finish(); return; }
				object y = m_routine.Current;
				m_frame = EngineLoop.frameCount;
				m_realtime = false;
				m_until = double.MinValue;
				if (y is IEnumerator e) y = Start(m_owner, e);
				if (y is Coroutine child)
				{
					if (child.m_done) continue;
					child.m_waiters.Add(this);
					m_wait = child;
				}
				else if (y is WaitForSeconds w) m_until = Time.s_time + w.m_Seconds;
				else if (y is WaitForSecondsRealtime r) { m_realtime = true; m_until = Time.s_unscaledTime + r.waitTime; }
				else if (y is AsyncOperation op && !op.isDone) m_wait = op;
				return;
			}
		}

		void Finish()
		{
			Stop();
			foreach (Coroutine w in m_waiters) if (w.m_wait == this && !w.m_done) w.Step();
		}

		internal void Stop()
		{
			m_done = true;
			m_owner.m_coroutines.Remove(this);
		}
	}
}
