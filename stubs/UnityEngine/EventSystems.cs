// Stand-in of the Unity engine's API (UnityEngine.EventSystems), for running this client without Unity.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// Here this is one object made up front, on no GameObject; Unity gives the scene's active
        /// EventSystem, or null when there is none.
        /// </summary>
        public static EventSystem current { get; set; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta;
        public Vector2 position;
        public GameObject pointerDrag;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
