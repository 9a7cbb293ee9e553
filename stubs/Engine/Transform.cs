// Unity stand-in (stubs/): Transform (hierarchy, local values, world values composed through the parent chain) and RectTransform (stored values, no layout).
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition, m_localScale = Vector3.one;
		internal Quaternion m_localRotation = Quaternion.identity;

		internal Transform() { }

		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public Transform GetChild(int index) => m_children[index];
		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p != null && p.m_destroyed) p = null;
			if (p == m_parent) return;
			for (Transform t = p; t != null; t = t.m_parent) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			SceneData scene = root.m_gameObject.m_scene;
			m_parent?.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			else m_gameObject.m_scene = scene;
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				m_localScale = p == null ? ws : Div(ws, p.lossyScale);
			}
			EngineLoop.Refresh(m_gameObject);
		}

		static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0f ? 0f : a.x / s.x, s.y == 0f ? 0f : a.y / s.y, s.z == 0f ? 0f : a.z / s.z);

		public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
		public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
		public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
			set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

		/// <summary>
		/// World values compose position, rotation and per-axis lossy scale; under a rotated parent
		/// with unequal scale Unity's matrix can skew, which this does not reproduce.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);

		// Local space, as Unity's default Space.Self.
		public void Rotate(float xAngle, float yAngle, float zAngle) => m_localRotation = Quaternion.Normalize(m_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle));
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Stored as is: unlike Unity, these don't follow from anchors or pivot and don't change
		/// localPosition or each other.
		/// </summary>
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		internal void CopyRect(RectTransform s)
		{
			anchoredPosition = s.anchoredPosition; sizeDelta = s.sizeDelta; offsetMin = s.offsetMin; offsetMax = s.offsetMax;
			anchorMin = s.anchorMin; anchorMax = s.anchorMax; pivot = s.pivot;
		}
	}
}
