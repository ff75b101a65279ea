// Stand-in for the Unity engine: LayerMask, layer names to numbers. The engine's built-in layers keep their numbers;
// any other name gets the next free user layer (8 and up) the first time it is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int> {
            {"Default", 0},
            {"TransparentFX", 1},
            {"Ignore Raycast", 2},
            {"Water", 4},
            {"UI", 5}
        };

        private static int s_NextUserLayer = 8;

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            lock (s_Layers) {
                if (!s_Layers.TryGetValue(layerName, out var layer)) {
                    if (s_NextUserLayer > 31)
                        return -1;
                    layer = s_NextUserLayer++;
                    s_Layers[layerName] = layer;
                }
                return layer;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var name in layerNames) {
                var layer = NameToLayer(name);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }
}
