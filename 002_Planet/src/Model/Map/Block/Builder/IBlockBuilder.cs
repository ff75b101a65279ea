using JetBrains.Annotations;
using Planet.Model.Map.Block.Data;
using Planet.Tools.Map;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Turns one block into mesh geometry at a given position inside a section mesh.
    /// </summary>
    public interface IBlockBuilder
    {
        Vector3[][] Vertices { get; }
        /// <summary>
        /// The quads of a unit cube pulled in on every side by ZFightingOffset.
        /// </summary>
        Vector3[][] DefaultVerticesWithZFightingOffset { get; }
        float ZFightingOffset { get; }

        /// <summary>
        /// The six quads of a box from the origin to size.
        /// </summary>
        Vector3[][] Bounds2Vertices(Vector3 size);

        /// <summary>
        /// Returns whether anything was added; onlyLight asks for a light-only rebuild, and rgb of
        /// -1 means no tint.
        /// </summary>
        bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight, BlockData blockData, Block block, int rgb = -1);
        /// <summary>
        /// This overload also fills a text mesh, as used for sign blocks.
        /// </summary>
        bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight, BlockData blockData, Block block, ITextMeshGameObject textMesh);
        /// <summary>
        /// Builds a stand-alone mesh for one block, outside any section.
        /// </summary>
        IMeshData BuildSimple(Block block, byte metaData = 0);
        UnityEngine.Material[] GetMaterials(Block block);
        void SetMap(IMap map);
    }
}
