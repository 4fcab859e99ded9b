// Stand-in for Unity's UnityEngine.EventSystems (the engine is not available here): the enabled
// EventSystem keeps the selected object and tells the old and the new selection through their
// IDeselectHandler/ISelectHandler components. There is no input module: pointer, drag and move
// events reach the handlers only when the start calls them.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		// Enabled systems in the order they were enabled; the first one is current.
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		public static EventSystem current => enabledSystems.Count > 0 ? enabledSystems[0] : null;

		public GameObject firstSelectedGameObject { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }

		// The old selection hears OnDeselect while it is still current, then the new one hears
		// OnSelect.
		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject) return;
			var eventData = new BaseEventData(this);
			Send<IDeselectHandler>(currentSelectedGameObject, h => h.OnDeselect(eventData));
			currentSelectedGameObject = selected;
			Send<ISelectHandler>(currentSelectedGameObject, h => h.OnSelect(eventData));
		}

		// As in Unity, only active and enabled behaviours receive events.
		static void Send<T>(GameObject target, Action<T> call) where T : class
		{
			if (target == null) return;
			foreach (var behaviour in target.GetComponents<MonoBehaviour>())
				if (behaviour is T handler && behaviour.isActiveAndEnabled) call(handler);
		}

		protected void OnEnable() => enabledSystems.Add(this);
		protected void OnDisable() => enabledSystems.Remove(this);

		// A new run starts with none enabled (Engine.Reset).
		internal static void Reset() => enabledSystems.Clear();
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public float clickTime { get; set; }
		public GameObject rawPointerPress { get; set; }
		public bool useDragThreshold { get; set; }
	}

	public enum MoveDirection { Left, Right }

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }

		public MoveDirection moveDir { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
}
