// Stand-in (stubs/): Unity's UnityEngine.EventSystems (drag handler interfaces, PointerEventData); the host calls the handlers.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class EventSystem : Behaviour { }

	public class BaseEventData
	{
		public BaseEventData() { }
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }

		// Parameterless: stub-only, for the host.
		public PointerEventData() { }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
