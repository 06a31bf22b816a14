// Stand-in for UnityEngine.UI (Unity UI): Text, Image and Button as plain holders; what is set (text,
// colour) can be read back; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; }
    }

    public class Image : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
        /// <summary>The button's image, on the same object.</summary>
        public Image image => GetComponent<Image>();
    }
}
