// Stand-in (stubs/): Unity's UnityEngine.EventSystems (drag handler interfaces, PointerEventData); the host calls the handlers.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }

		// Parameterless: stub-only, for the host.
		public PointerEventData() { }
	}
}
