// Stand-in (stubs/): Unity's rendering types as data (Camera, Material, Mesh, renderers, ParticleSystem, AnimationCurve): nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_FieldOfView = 60f;
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		// Stub-only: a placeholder material (Unity's takes a Shader).
		public Material() { }
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	}

	public sealed class Mesh : Object
	{
		public Mesh() { }
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material { get { return m_Material; } set { m_Material = value; } }
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Sprite m_Sprite;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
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

		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		public MainModule main { get { return new MainModule(this); } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	// Evaluate interpolates linearly between keys (tangents are kept but not used), clamped at the ends.
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return m_Keys == null ? new Keyframe[0] : (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return m_Keys == null ? 0 : m_Keys.Length; } }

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

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float s = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
		}
	}
}
