// Stand-in for Unity's UI controls (no Unity on these machines): values as set (clamped as Unity clamps them); a click is the host invoking onClick.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        Graphic targetGraphic;

        // The host checks interactable before it clicks, as Unity's event system does.
        public bool interactable { get; set; } = true;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    }

    public class Scrollbar : Selectable
    {
        float current;

        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    }

    public class InputField : Selectable
    {
        public enum InputType { Standard, AutoCorrect, Password }

        string content = "";

        public string text { get { return content; } set { content = value ?? ""; } }
        public InputType inputType { get; set; }
    }
}
