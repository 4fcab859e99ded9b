// Stand-in for Unity's UnityEngine.UI (the engine is not available here): graphics hold what is
// set and draw nothing; controls hold their values and fire their UnityEvents when a value
// changes, as Unity's do; selection goes through EventSystem.current.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; }
	}

	// Vertex effects change a graphic's mesh; nothing builds meshes here, so none is called.
	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}

	// Named by the game's files only.
	public class VertexHelper { }

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
	}

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = Color.gray };

		// A CanvasGroup on this object or above it with interactable off blocks this control.
		public virtual bool IsInteractable()
		{
			if (!interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) return false;
			}
			return true;
		}

		public virtual void Select()
		{
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}

		// Highlighting draws nothing here.
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }

		// Unity moves the selection to the control laid out next to this one; nothing is laid out
		// here, so the selection stays.
		public virtual void OnMove(AxisEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[System.Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// A click fires onClick when the button is active and interactable.
		public virtual void OnPointerClick(PointerEventData eventData) => Press();

		void Press()
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		[System.Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();

		bool on;

		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}
	}

	public class Slider : Selectable
	{
		[System.Serializable] public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		float min, max = 1, current;

		// Changing a limit clamps the value again, which fires onValueChanged if it moves.
		public float minValue { get => min; set { min = value; this.value = current; } }
		public float maxValue { get => max; set { max = value; this.value = current; } }

		public virtual float value
		{
			get => current;
			set
			{
				var clamped = Mathf.Clamp(value, min, max);
				if (clamped == current) return;
				current = clamped;
				onValueChanged.Invoke(current);
			}
		}
	}

	public class InputField : Selectable
	{
		[System.Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[System.Serializable] public class SubmitEvent : UnityEvent<string> { }

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		string current = "";

		public string text
		{
			get => current;
			set
			{
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(current);
			}
		}

		// Ends editing: onEndEdit hears the text.
		public void DeactivateInputField() => onEndEdit.Invoke(current);
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; }

		// Nothing scrolls by itself here, so there is no movement to stop.
		public void StopMovement() { }
	}
}
