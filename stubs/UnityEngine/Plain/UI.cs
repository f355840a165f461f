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
