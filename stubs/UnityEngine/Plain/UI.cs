// Part of the Unity engine stand-in: UnityEngine.UI, plain. Values are kept; nothing is drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        float m_fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = System.Math.Min(System.Math.Max(value, 0f), 1f); }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    // A button. Its view writes the inspector's onClick binding as "onClick": "Class.Method", with "argument" where the
    // view fixes one; the handler runs on that component of the button's own object or the nearest above it that has
    // one. A tap is onClick.Invoke().
    public class Button : MonoBehaviour
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get
            {
                m_OnClick.m_holder = gameObject;
                return m_OnClick;
            }
            set { m_OnClick = value; }
        }

        string argument
        {
            set { m_OnClick.m_argument = value; }
        }
    }

    // A text field: what is typed goes into its text component.
    public class InputField : MonoBehaviour
    {
        public Text textComponent;

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }
    }
}
