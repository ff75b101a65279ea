/*
 * Holds mesh data as lists of vertices, two UV sets and colors. The data can be rotated or
 * translated in place and is then copied into a Unity Mesh by ToMesh. Initialize records a size
 * and a pool index, and subscribers to Disposing are notified around Dispose.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using UnityEngine;

namespace Planet.Model.Map
{
    public interface IMeshData
    {
        List<Vector3> Vertices { get; }
        List<Vector2> Uv { get; }
        List<Vector2> Uv1 { get; }
        List<Color32> Colors { get; }
        int PoolIndex { get; }
        event System.Action<IMeshData> Disposing;

        void Initialize(int size, int poolIndex);
        List<int> GetIndices(IAtlas atlas);
        bool ToMesh(Mesh mesh, MeshRenderer renderer = null);
        /// <summary>
        /// This overload also reports, through its out parameter, the atlas types the data used.
        /// </summary>
        bool ToMesh(Mesh sharedMesh, MeshRenderer _renderer, out AtlasType atlasTypes);
        void Rotate(Quaternion rotation);
        void Translate(Vector3 translate);
        void Prepare();
        void Dispose();
        void SetGrayscaledMaterials(IAtlasResources atlasResources);
    }
}
