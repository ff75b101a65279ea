// Stand-in for the Unity engine: Material and Shader, named drawing settings held as values; nothing draws them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private HashSet<string> m_Keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
            m_Keywords = new HashSet<string>(source.m_Keywords);
            name = source.name;
        }

        // A blank asset (a material that isn't shipped).
        private Material()
        {
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public Vector2 mainTextureOffset
        {
            get => Get("_MainTex_ST_Offset", Vector2.zero);
            set => m_Properties["_MainTex_ST_Offset"] = value;
        }

        public Vector2 mainTextureScale
        {
            get => Get("_MainTex_ST_Scale", Vector2.one);
            set => m_Properties["_MainTex_ST_Scale"] = value;
        }

        /// <summary>
        /// True only for properties set on this material, whereas Unity answers from the shader's
        /// properties.
        /// </summary>
        public bool HasProperty(string propertyName) => m_Properties.ContainsKey(propertyName);

        public void SetColor(string propertyName, Color value) => m_Properties[propertyName] = value;

        public Color GetColor(string propertyName) => Get(propertyName, Color.white);

        public void SetFloat(string propertyName, float value) => m_Properties[propertyName] = value;

        public void SetInt(string propertyName, int value) => m_Properties[propertyName] = (float) value;

        public void SetTexture(string propertyName, Texture value) => m_Properties[propertyName] = value;

        public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);

        public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);

        private T Get<T>(string propertyName, T defaultValue) =>
            m_Properties.TryGetValue(propertyName, out var value) && value is T typed ? typed : defaultValue;

        internal override void AfterCopy()
        {
            m_Properties = new Dictionary<string, object>(m_Properties);
            m_Keywords = new HashSet<string>(m_Keywords);
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();
        private static readonly HashSet<string> s_GlobalKeywords = new HashSet<string>();

        private Shader()
        {
        }

        // Every shader the game names is taken as present.
        public static Shader Find(string name)
        {
            // Unity's Shader.Find gives null for an unknown name; here the name is kept and the
            // same instance is returned on every later call.
            if (!s_Shaders.TryGetValue(name, out var shader)) {
                shader = new Shader {name = name};
                s_Shaders[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalVector(string name, Vector4 value) => s_Globals[name] = value;

        public static void SetGlobalTexture(string name, Texture value) => s_Globals[name] = value;

        public static void SetGlobalFloat(string name, float value) => s_Globals[name] = value;

        public static void SetGlobalColor(string name, Color value) => s_Globals[name] = value;

        public static void EnableKeyword(string keyword) => s_GlobalKeywords.Add(keyword);

        public static void DisableKeyword(string keyword) => s_GlobalKeywords.Remove(keyword);
    }
}
