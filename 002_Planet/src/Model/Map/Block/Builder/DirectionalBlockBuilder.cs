using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a cube turned to the direction in its metadata (furnace, dispenser, chest, pumpkin):
    /// each face bit names a face of the block, drawn on the side of the world it is turned to,
    /// so the front texture faces where the block looks.
    /// </summary>
    public class DirectionalBlockBuilder : BlockBuilder
    {
        public DirectionalBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            var faceMask = blockData.FacesMask;
            if (faceMask == 0)
                return false;
            if (faceMask == Block.Full)
                return true;

            var direction = block.GetDirection(blockData.Metadata);
            var color = BlockColors.ExtractColor(rgb);
            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;
                var worldFace = block.TransformFace(Faces[i], direction);
                if (!onlyLight)
                {
                    var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
                    BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
                    BuildUtils.AddVertices(mesh.Vertices, block.Vertices[(int) worldFace], localPos);
                    BuildUtils.AddFaceUV(block.GetFace(Faces[i], CardinalDirections.North, blockData.Metadata), mesh.Uv);
                }

                BuildFaceLight(block, worldFace, worldPos, mesh, 4, null, onlyLight, color);
            }

            return true;
        }
    }
}
