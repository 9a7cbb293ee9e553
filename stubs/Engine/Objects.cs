// Unity stand-in (stubs/): Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		int m_id;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get => m_name; set => m_name = value; }
		public int GetInstanceID() => m_id != 0 ? m_id : (m_id = ++s_nextId);
		public override int GetHashCode() => GetInstanceID();
		public override bool Equals(object other) => other is Object o ? this == o : other == null && m_destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.m_destroyed;
			if (an) return b.m_destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => EngineLoop.QueueDestroy(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For a child object this stub moves its whole root hierarchy into the kept scene,
			// while Unity applies DontDestroyOnLoad only to root GameObjects.
			if (go != null) go.transform.root.gameObject.m_scene = SceneManager.s_ddol;
		}

		// Stand-in only: makes a GameObject (and its children) a prefab asset outside every scene.
		// Mark it before adding behaviours, or they get Awake/OnEnable as a scene object first.
		public static void MarkAsPrefab(GameObject go)
		{
			if (go.transform.m_parent != null) go.transform.SetParent(null, false);
			go.m_scene = SceneManager.s_prefab;
			EngineLoop.Refresh(go);
		}

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		// Live scene objects only: active GameObjects that are not prefabs, in creation order.
		static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in EngineLoop.s_gameObjects.ToArray())
			{
				if (go.m_destroyed || go.IsPrefab || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				else foreach (Component c in go.m_components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}
		public static Object FindObjectOfType(Type type) { foreach (Object o in FindAll(type)) return o; return null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in FindAll(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true, m_destroying;
		internal SceneData m_scene;  // meaningful on root objects

		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_scene = SceneManager.CreationScene;
			m_components.Add(new Transform { m_gameObject = this });
			EngineLoop.s_gameObjects.Add(this);
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => (Transform)m_components[0];
		/// <summary>
		/// Any int is stored as the layer in this stub, while Unity rejects a layer outside 0 to
		/// 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_activeSelf;
		public bool activeInHierarchy { get { Transform p = transform.m_parent; return m_activeSelf && (p == null || p.m_gameObject.activeInHierarchy); } }
		internal bool IsPrefab => transform.root.gameObject.m_scene == SceneManager.s_prefab;

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			EngineLoop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return type == typeof(RectTransform) && !(transform is RectTransform) ? ReplaceTransform() : null;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is Behaviour b) { EngineLoop.s_behaviours.Add(b); EngineLoop.RefreshBehaviour(b); }
			return c;
		}

		// A UI object's Transform becomes a RectTransform, keeping parent, children and local values.
		internal RectTransform ReplaceTransform()
		{
			Transform old = transform;
			var rt = new RectTransform { m_gameObject = this };
			rt.m_parent = old.m_parent;
			if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
			rt.m_children = old.m_children;
			foreach (Transform c in rt.m_children) c.m_parent = rt;
			rt.m_localPosition = old.m_localPosition; rt.m_localRotation = old.m_localRotation; rt.m_localScale = old.m_localScale;
			m_components[0] = rt;
			old.m_destroyed = true;
			return rt;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;
		public T GetComponentInChildren<T>(bool includeInactive = false) { T[] a = Collect<T>(this, true, includeInactive, true); return a.Length > 0 ? a[0] : default; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(this, true, includeInactive, false);
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = transform; t != null; t = t.m_parent)
				if (includeInactive || t.m_gameObject.activeInHierarchy)
					foreach (Component c in t.m_gameObject.m_components) if (c is T r) return r;
			return default;
		}

		static T[] Collect<T>(GameObject go, bool children, bool includeInactive, bool first)
		{
			var list = new List<T>();
			void Walk(GameObject g)
			{
				if (!includeInactive && !g.activeInHierarchy) return;
				foreach (Component c in g.m_components) if (c is T t) { list.Add(t); if (first) return; }
				if (children) foreach (Transform ch in g.transform.m_children) { if (first && list.Count > 0) return; Walk(ch.m_gameObject); }
			}
			Walk(go);
			return list.ToArray();
		}

		// Calls the named method (any access, no argument or one) on every component.
		public void SendMessage(string methodName)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_components.ToArray())
				{
					MethodInfo m = Messages.FindSend(c.GetType(), methodName);
					if (m == null) continue;
					received = true;
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { null }, null);
				}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;
		/// <summary>
		/// Only the getter is overridden, so setting name on a component here stores it on the
		/// component and leaves the GameObject's name unchanged, while Unity renames the
		/// GameObject.
		/// </summary>
		public override string name { get => m_gameObject != null ? m_gameObject.name : base.name; }
		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);
		public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true, m_awoken, m_onEnabled, m_started;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		public bool enabled
		{
			get => m_enabled;
			set { if (m_enabled == value) return; m_enabled = value; EngineLoop.RefreshBehaviour(this); }
		}
		public bool isActiveAndEnabled => m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy || gameObject.IsPrefab)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Call(so, Messages.Awake);
			Messages.Call(so, Messages.OnEnable);
			return so;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Always gives null in this stub, unlike Unity, which loads the asset at that path from a
		/// Resources folder.
		/// </summary>
		public static T Load<T>(string path) where T : Object => null;
	}
}
