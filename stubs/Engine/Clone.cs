// Unity stand-in (stubs/): Instantiate, copying like Unity's serialization: public and [SerializeField] fields
// (every field of the stand-in's own types), [Serializable] values deep-copied, references into the copied hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly s_stubs = typeof(Object).Assembly;
		const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			// A null original fails here with a NullReferenceException from CloneAsset, where
			// Unity throws an ArgumentException.
			if (!(original is GameObject) && !(original is Component)) return CloneAsset(original);
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			EngineLoop.s_suspend++;
			try
			{
				copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				Transform t = copy.transform;
				if (position.HasValue) { t.position = position.Value; t.rotation = rotation; }
				foreach (var kv in map)
					if (kv.Key is Component c && !(c is Transform)) CopyFields(c.GetType(), c, kv.Value, map, 0);
			}
			finally { EngineLoop.s_suspend--; }
			EngineLoop.Refresh(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.m_activeSelf = src.m_activeSelf;
			map[src] = go;
			if (src.transform is RectTransform srt) go.ReplaceTransform().CopyRect(srt);
			Transform s = src.transform, t = go.transform;
			map[s] = t;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			t.m_localPosition = s.m_localPosition; t.m_localRotation = s.m_localRotation; t.m_localScale = s.m_localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = go;
				go.m_components.Add(n);
				if (n is Behaviour nb) { nb.m_enabled = ((Behaviour)c).m_enabled; EngineLoop.s_behaviours.Add(nb); }
				map[c] = n;
			}
			foreach (Transform ch in s.m_children) CopyTree(ch.m_gameObject, t, map);
			return go;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)New(original.GetType());
			CopyFields(original.GetType(), original, copy, null, 0);
			copy.name = original.name + "(Clone)";
			if (copy is ScriptableObject) { Messages.Call(copy, Messages.Awake); Messages.Call(copy, Messages.OnEnable); }
			return copy;
		}

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static bool IsCore(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
			|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(ValueType);

		// Copies the serialized fields of type (and its bases) from src into dst.
		static void CopyFields(Type type, object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
			{
				bool all = t.Assembly == s_stubs;
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (Supported(f.FieldType)) f.SetValue(dst, Copy(f.FieldType, f.GetValue(src), map, depth));
				}
			}
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		// The field types Unity serializes.
		static bool Supported(Type t)
		{
			if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (t.IsArray || IsList(t))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				return (!t.IsArray || t.GetArrayRank() == 1) && !e.IsArray && !IsList(e) && Supported(e);
			}
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericTypeDefinition) return false;
			return t.Assembly == s_stubs || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System"));
		}

		static object Copy(Type t, object v, Dictionary<Object, Object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(t))
				return v is Object o && map != null && map.TryGetValue(o, out Object m) ? m : v;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color))
				return v;
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				var a = (Array)v;
				var r = Array.CreateInstance(e, a?.Length ?? 0);
				for (int i = 0; i < r.Length; i++) r.SetValue(Copy(e, a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				Type e = t.GetGenericArguments()[0];
				var r = (IList)Activator.CreateInstance(t);
				if (v != null) foreach (object x in (IList)v) r.Add(Copy(e, x, map, depth));
				return r;
			}
			// [Serializable] class or struct: a new value (never null, as Unity deserializes it), fields copied.
			if (depth >= 10) return t.IsValueType ? Activator.CreateInstance(t) : null;
			object n = v != null && t.IsValueType ? v : New(t);
			if (v != null) CopyFields(t, v, n, map, depth + 1);
			return n;
		}
	}
}
