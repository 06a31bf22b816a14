// Stand-in for UnityEngine.Sprite and SpriteRenderer (Unity engine): an image asset and the renderer
// that shows it; nothing is drawn, what was set can be read back.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
