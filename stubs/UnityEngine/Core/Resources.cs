// Stand-in for the Unity engine: Resources, loading assets from the folder "Resources" beside the program (the
// game's data files). A shipped file loads as a TextAsset; a prefab or art asset that isn't shipped loads as a
// blank placeholder (a shipped "<name>.prefab" file names the behaviours the placeholder's root carries, with
// "<child path>: <type>" lines the behaviours its named children carry, and with "<child path>: <type>.<field> =
// <child path>" lines the references between them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        // The largest set the callers index (frames of an animated texture).
        private const int PlaceholderSetSize = 16;

        private static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T) Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            path = Normalize(path);
            lock (s_Loaded) {
                if (s_Loaded.TryGetValue((path, systemTypeInstance), out var cached) && cached != null)
                    return cached;
                var asset = LoadUncached(path, systemTypeInstance);
                s_Loaded[(path, systemTypeInstance)] = asset;
                return asset;
            }
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Normalize(path);
            var folder = Path.Combine(Root, path);
            if (Directory.Exists(folder))
                return Directory.GetFiles(folder)
                    .Select(f => Path.GetFileNameWithoutExtension(f))
                    .Distinct()
                    .Select(name => Load<T>(path.Length == 0 ? name : path + "/" + name))
                    .Where(a => a != null)
                    .ToArray();
            if (FindFile(path) != null || IsData(typeof(T)))
                return new[] {Load<T>(path)}.Where(a => a != null).ToArray();
            // An art set that isn't shipped: blank assets named by their index.
            var set = new T[PlaceholderSetSize];
            for (var i = 0; i < set.Length; i++) {
                set[i] = (T) Placeholder(path + "/" + i, typeof(T));
                set[i].name = i.ToString();
            }
            return set;
        }

        internal static void Reset()
        {
            lock (s_Loaded)
                s_Loaded.Clear();
        }

        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Completed();

        private static string Normalize(string path) => (path ?? string.Empty).Replace('\\', '/').Trim('/');

        private static bool IsData(Type type) => type == typeof(TextAsset);

        private static Object LoadUncached(string path, Type type)
        {
            if (type == typeof(Texture))
                type = typeof(Texture2D);
            var file = FindFile(path);
            if (file != null && Path.GetExtension(file) == ".prefab" && !IsData(type))
                return Prefab(path, type, File.ReadAllLines(file));
            if (file != null && (type == typeof(TextAsset) || type == typeof(Object)))
                return new TextAsset(File.ReadAllBytes(file)) {name = Path.GetFileNameWithoutExtension(file)};
            if (file != null && type == typeof(Texture2D)) {
                var texture = new Texture2D(2, 2) {name = Path.GetFileNameWithoutExtension(file)};
                if (texture.LoadImage(File.ReadAllBytes(file)))
                    return texture;
            }
            if (IsData(type))
                return null;
            return Placeholder(path, type);
        }

        // The shipped file whose name without extension is the last part of the path.
        private static string FindFile(string path)
        {
            var full = Path.Combine(Root, path);
            var directory = Path.GetDirectoryName(full);
            if (directory == null || !Directory.Exists(directory))
                return null;
            var name = Path.GetFileName(full);
            return Directory.GetFiles(directory)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
        }

        // A prefab described by a shipped "<name>.prefab" file: the full names of the behaviours its root
        // object carries, one a line ("<child path>: <type>" for a child's, e.g. "0: UISprite"), and the references
        // its behaviours hold ("<child path>: <type>.<field> = <child path>": the field of that behaviour points at
        // the behaviour of the field's type the other child carries); otherwise blank as a placeholder.
        private static Object Prefab(string path, Type type, string[] behaviours)
        {
            var go = (GameObject) Placeholder(path, typeof(GameObject));
            foreach (var line in behaviours.Select(l => l.Trim()).Where(l => l.Length > 0)) {
                var colon = line.IndexOf(':');
                var owner = colon < 0 ? go : go.transform.Find(line.Substring(0, colon).Trim()).gameObject;
                var name = line.Substring(colon + 1).Trim();
                var equals = name.IndexOf('=');
                if (equals >= 0) {
                    var member = name.Substring(0, equals).Trim();
                    var component = owner.GetComponent(FindType(member.Substring(0, member.LastIndexOf('.'))));
                    var field = component.GetType().GetField(member.Substring(member.LastIndexOf('.') + 1));
                    field.SetValue(component, go.transform.Find(name.Substring(equals + 1).Trim()).GetComponent(field.FieldType));
                    continue;
                }
                owner.AddComponent(FindType(name));
            }
            return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
        }

        private static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);

        private static Object Placeholder(string path, Type type)
        {
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
                var go = new GameObject(name, true) {m_IsPlaceholder = true};
                if (type == typeof(Object) || type == typeof(GameObject))
                    return go;
                return go.GetComponent(type);
            }
            if (type.IsAbstract || type.IsInterface)
                return null;
            var asset = (Object) Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes => (byte[]) m_Bytes.Clone();

        public string text
        {
            get
            {
                var preamble = System.Text.Encoding.UTF8.GetPreamble();
                var skip = m_Bytes.Length >= 3 && m_Bytes.Take(3).SequenceEqual(preamble) ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public override string ToString() => text;
    }

    public class AsyncOperation : YieldInstruction
    {
        private volatile bool m_IsDone;

        public bool isDone => m_IsDone;

        internal void MarkDone() => m_IsDone = true;

        internal static AsyncOperation Completed()
        {
            var op = new AsyncOperation();
            op.MarkDone();
            return op;
        }
    }
}
