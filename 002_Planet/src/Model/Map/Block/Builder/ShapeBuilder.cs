using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a shaped block (fence, wall, pane, door, button, cake...) as the boxes it collides
    /// with, or its selection box when it has none, each box a cuboid cut to its cell. Every face
    /// shows the block's texture for that face, is tinted with the block's colour and lit by the
    /// block's own cell.
    /// </summary>
    public class ShapeBuilder : BlockBuilder
    {
        public ShapeBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            if (blockData.FacesMask == 0)
                return false;

            var color = rgb == -1 ? block.GetColor(blockData.Metadata) : (Color) BlockColors.ExtractColor(rgb);
            var direction = block.GetDirection(blockData.Metadata);
            foreach (var box in GetBoxes(block, worldPos, blockData.Metadata))
            {
                var min = Vector3.Max(box.min - (Vector3) worldPos, Vector3.zero);
                var max = Vector3.Min(box.max - (Vector3) worldPos, Vector3.one);
                var size = max - min;
                if (size.x <= 0f || size.y <= 0f || size.z <= 0f)
                    continue;

                var vertices = Bounds2Vertices(size);
                for (var i = 0; i < Faces.Length; i++)
                {
                    if (!onlyLight)
                    {
                        var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
                        BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
                        BuildUtils.AddVertices(mesh.Vertices, vertices[i], (Vector3) localPos + min);
                        BuildUtils.AddFaceUV(block.GetFace(Faces[i], direction, blockData.Metadata), mesh.Uv);
                    }

                    BuildFaceLight(Faces[i], worldPos, mesh, color);
                }
            }

            return true;
        }

        /// <summary>
        /// The block's collision boxes at the position, or its selection box if it has none.
        /// </summary>
        protected virtual Bounds[] GetBoxes(Block block, Vector3i worldPos, byte metadata)
        {
            var boxes = block.GetCollisionBoundingBoxes(worldPos, metadata);
            if (boxes != null && boxes.Length > 0)
                return boxes;

            var selected = block.GetSelectedBoundingBox(worldPos, metadata);
            return selected.size == Vector3.zero ? new Bounds[0] : new[] {selected};
        }
    }
}
