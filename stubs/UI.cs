// Stand-in for the engine's UI, tilemap and the tweening library's namespaces: the fields src/ sets, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour
    {
    }
}

namespace DG.Tweening
{
    // WallHealth imports this namespace and calls nothing in it.
    static class Empty
    {
    }
}
