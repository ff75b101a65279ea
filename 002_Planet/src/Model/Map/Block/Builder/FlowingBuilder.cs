using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Data;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds water and lava: a cube whose top corners are lowered by the fluid level around them
    /// (FlowingBlock.GetFluidHeightCorrection), so the surface slopes towards where it flows.
    /// </summary>
    public class FlowingBuilder : BlockBuilder
    {
        public FlowingBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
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
            // A mask equal to Block.Full reports success but adds neither geometry nor light.
            if (faceMask == Block.Full)
                return true;

            var flowing = block as FlowingBlock;
            // Corrections are null when the block is not a FlowingBlock or Map is unset. In that
            // case the top stays flat at 1.
            var corrections = flowing != null && Map != null ? flowing.GetFluidHeightCorrection(worldPos) : null;
            var color = BlockColors.ExtractColor(rgb);
            Dictionary<Vector3i, Vector2> checkedFluids = null;
            if (Options.FancyGraphics)
                checkedFluids = new Dictionary<Vector3i, Vector2>();

            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;
                if (!onlyLight)
                {
                    // The clone lets the height changes below leave the block's own vertex arrays
                    // untouched.
                    var vertices = (Vector3[]) block.Vertices[i].Clone();
                    if (corrections != null)
                    {
                        for (var v = 0; v < vertices.Length; v++)
                        {
                            // Only top vertices, those with y of at least 1, are lowered.
                            if (vertices[v].y < 1f)
                                continue;
                            // Each vertex is keyed by its corner, -1 or 1 per axis. For example,
                            // (1,1,0) maps to (1,-1), and a lowering of 0.25 puts it at y 0.75.
                            // Corners missing from the dictionary keep y at 1.
                            var corner = new Vector2i(vertices[v].x > 0.5f ? 1 : -1, vertices[v].z > 0.5f ? 1 : -1);
                            float lowering;
                            if (corrections.TryGetValue(corner, out lowering))
                                vertices[v].y = 1f - lowering;
                        }
                    }

                    BuildFace(Faces[i], block, localPos, mesh, vertices, blockData.Metadata);
                }

                // The count comes from the unmodified array; the clone has the same length.
                BuildFaceLight(block, Faces[i], worldPos, mesh, block.Vertices[i].Length, checkedFluids, onlyLight, color);
            }

            return true;
        }
    }
}
