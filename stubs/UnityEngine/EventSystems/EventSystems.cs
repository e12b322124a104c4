// Stand-in for UnityEngine.EventSystems: UIBehaviour base, EventSystem (current, pixelDragThreshold), pointer event data and handler interfaces,
// EventTrigger (a prefab's wiring of a touch on its object).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        // The enabled EventSystem is the current one, as in Unity.
        public static EventSystem current { get; set; }
        public int pixelDragThreshold { get; set; } = 10;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId { get; set; }
        public bool dragging { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public abstract class BaseRaycaster : UIBehaviour { }

    // The inspector's wiring of a pointer down on this object (e.g. a touch box): the method its data names, on the scripts here and above.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler
    {
        public string pointerDown;
        public void OnPointerDown(PointerEventData eventData) { for (var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(pointerDown); }
    }
}
