// Stand-in for UnityEngine.UI: graphics and controls that keep their values and fire their events; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
    }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = gameObject; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(on); } }
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float min, max = 1, val;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public bool wholeNumbers { get; set; }
        public float minValue { get => min; set { min = value; this.value = val; } }
        public float maxValue { get => max; set { max = value; this.value = val; } }
        public virtual float value
        {
            get => val;
            set { float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, min, max); if (v == val) return; val = v; onValueChanged.Invoke(v); }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float val;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value { get => val; set { float v = Mathf.Clamp01(value); if (v == val) return; val = v; onValueChanged.Invoke(v); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        string txt = "";
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public bool isFocused { get; private set; }
        public string text { get => txt; set { value ??= ""; if (txt == value) return; txt = value; onValueChanged.Invoke(txt); } }
        public void ActivateInputField() { Select(); isFocused = true; }
        public void DeactivateInputField() { if (!isFocused) return; isFocused = false; onEndEdit.Invoke(txt); }
    }

    public class Shadow : UIBehaviour { }
    public class Outline : Shadow { }
    public class GraphicRaycaster : BaseRaycaster { }
}
