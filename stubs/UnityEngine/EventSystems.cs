// Stand-in for Unity's pointer event types (UnityEngine.EventSystems): the host makes the event data
// and calls the handlers.
namespace UnityEngine.EventSystems {

    public class PointerEventData {
        public Vector2 delta { get; set; }
    }

    public interface IBeginDragHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}
