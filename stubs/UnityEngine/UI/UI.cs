// Stand-in for UnityEngine.UI: graphics and controls that keep their values (a button click fires onClick); nothing is drawn.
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
    }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic { }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Select does nothing here; Unity's moves the EventSystem's current selection to this
        /// control.
        /// </summary>
        public virtual void Select() { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// The event data is ignored, so any pointer button clicks here; Unity's Button answers
        /// only the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// isOn is a plain property here, with no onValueChanged event and no toggle group, unlike
        /// Unity's Toggle.
        /// </summary>
        public bool isOn { get; set; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        float min, max = 1, val;
        public float minValue { get => min; set { min = value; this.value = val; } }
        public float maxValue { get => max; set { max = value; this.value = val; } }
        public virtual float value
        {
            get => val;
            set { val = Mathf.Clamp(value, min, max); }
        }
    }

    public class Scrollbar : Selectable
    {
        float val;
        public float value { get => val; set => val = Mathf.Clamp01(value); }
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
        string txt = "";
        public bool isFocused { get; private set; }
        public string text { get => txt; set => txt = value ?? ""; }
        public void ActivateInputField() { Select(); isFocused = true; }
    }

    public class Shadow : UIBehaviour { }
    public class Outline : Shadow { }
    public class GraphicRaycaster : BaseRaycaster { }
}
