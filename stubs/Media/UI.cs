// Stand-in (stubs/): Unity's uGUI (UnityEngine.UI), CanvasGroup, Canvas and Sprite as data: nothing is drawn or laid out.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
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
		[NonSerialized] Material m_OwnMaterial;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		// Each graphic gets its own material the first time it is asked for.
		public virtual Material material
		{
			// Unity returns the assigned material or the default UI material shared by all
			// graphics, whereas this stub gives each graphic a new one.
			get
			{
				if (m_OwnMaterial == null) m_OwnMaterial = new Material("Default UI Material");
				return m_OwnMaterial;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : Behaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		// The Image on this object.
		public Image image
		{
			// Unity returns the target graphic as an Image, whereas this stub takes the Image
			// component on the same object.
			get { return GetComponent<Image>(); }
		}
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick ??= new ButtonClickedEvent(); } }
	}

	public class ScrollRect : Behaviour
	{
		[SerializeField] RectTransform m_Content;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
	}
}
