// Stand-in (stubs/): Unity's uGUI (UnityEngine.UI), CanvasGroup, Canvas and Sprite as data: nothing is drawn or laid out.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite() { }
		// Stub-only: a blank placeholder sprite.
		public static Sprite CreateBlank(string name) { return new Sprite { name = name }; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : Behaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		[NonSerialized] Material m_OwnMaterial;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		// Unless one was set, each graphic gets its own material the first time it is asked for.
		public virtual Material material
		{
			get
			{
				if (m_Material != null) return m_Material;
				if (m_OwnMaterial == null) m_OwnMaterial = new Material("Default UI Material");
				return m_OwnMaterial;
			}
			set { m_Material = value; }
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
	}

	public class Selectable : Behaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		// The target graphic when it is an Image, else the Image on this object.
		public Image image
		{
			get { Image i = m_TargetGraphic as Image; return i != null ? i : GetComponent<Image>(); }
			set { m_TargetGraphic = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick ??= new ButtonClickedEvent(); } set { m_OnClick = value; } }
	}

	public class ScrollRect : Behaviour
	{
		[SerializeField] RectTransform m_Content;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
	}
}
