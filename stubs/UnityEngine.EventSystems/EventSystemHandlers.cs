// Stand-in for uGUI's UnityEngine.EventSystems handler interfaces (pointer, drag and drop events).
namespace UnityEngine.EventSystems
{
    /// <summary>Marker base of every event handler interface.</summary>
    public interface IEventSystemHandler
    {
    }

    /// <summary>Receives a click (press and release on the same object).</summary>
    public interface IPointerClickHandler : IEventSystemHandler
    {
        /// <summary>Called on a click.</summary>
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Receives a pointer press.</summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        /// <summary>Called on a press.</summary>
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>Receives a pointer release.</summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        /// <summary>Called on a release.</summary>
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>Receives the pointer entering the object.</summary>
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        /// <summary>Called when the pointer enters.</summary>
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>Receives the pointer leaving the object.</summary>
    public interface IPointerExitHandler : IEventSystemHandler
    {
        /// <summary>Called when the pointer leaves.</summary>
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Receives the start of a drag.</summary>
    public interface IBeginDragHandler : IEventSystemHandler
    {
        /// <summary>Called when a drag starts.</summary>
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>Receives each step of a drag.</summary>
    public interface IDragHandler : IEventSystemHandler
    {
        /// <summary>Called while dragging.</summary>
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>Receives the end of a drag.</summary>
    public interface IEndDragHandler : IEventSystemHandler
    {
        /// <summary>Called when a drag ends.</summary>
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>Receives a drop of a dragged object onto this one.</summary>
    public interface IDropHandler : IEventSystemHandler
    {
        /// <summary>Called on a drop.</summary>
        void OnDrop(PointerEventData eventData);
    }
}
