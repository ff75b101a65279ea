// Stand-in for the Unity engine: Sprite and Font, which keep what is set on them, and Gizmos; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        // Sprites aren't shipped: a sprite's image is a blank texture.
        public Texture2D texture { get; } = new Texture2D();
    }

    public sealed class Font : Object
    {
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
