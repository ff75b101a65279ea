// Stand-in for the Unity engine: RenderSettings, the scene's fog and sky, held as values.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }

        public static Color fogColor { get; set; } = Color.gray;

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; } = 300f;

        // A scene holds a skybox material from the start (Unity's default sky).
        public static Material skybox { get; set; } = new Material(Shader.Find("Skybox/Procedural"));

        internal static void Reset()
        {
            fog = false;
            fogColor = Color.gray;
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            skybox = new Material(Shader.Find("Skybox/Procedural"));
        }
    }
}
