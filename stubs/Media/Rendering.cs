// Stand-in (stubs/): Unity's rendering types as data (Camera, Material, Mesh, renderers, ParticleSystem, AnimationCurve): nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		// Stub-only: a placeholder material (Unity's takes a Shader).
		public Material(string name) { this.name = name; }

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
	}

	public sealed class Mesh : Object
	{
		public Mesh() { }
	}

	public sealed class MeshFilter : Component
	{
		/// <summary>
		/// The mesh given is dropped; Unity's MeshFilter keeps it.
		/// </summary>
		public Mesh mesh { set { } }
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;

		/// <summary>
		/// Gives the shared instance; Unity's getter first swaps in a copy for this renderer.
		/// </summary>
		public Material material { get { return m_Material; } set { m_Material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Color m_Color = Color.white;

		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public sealed class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		// A view on its particle system: what is set here is set on the system.
		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public MinMaxGradient startColor { get { return system.m_StartColor; } set { system.m_StartColor = value; } }
		}

		[SerializeField] MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);

		public MainModule main { get { return new MainModule(this); } }
		/// <summary>
		/// Emits nothing, unlike Unity.
		/// </summary>
		public void Play() { }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time; this.value = value;
		}
	}

	// Evaluate interpolates linearly between keys, clamped at the ends.
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
		}

		/// <summary>
		/// Unity's curves follow the keys' tangents; here the segments are straight.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_Keys == null || m_Keys.Length == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			for (int i = 1; i < m_Keys.Length; i++)
			{
				Keyframe a = m_Keys[i - 1], b = m_Keys[i];
				if (time <= b.time) return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}
}
