using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a full cube whose faces are all lit by the block's own cell, as glass is, rather
    /// than by the cells they look into.
    /// </summary>
    public class SimpleLightBlockBuilder : BlockBuilder, ISimpleLightBlockBuilder
    {
        public SimpleLightBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            return BuildOwnLight(localPos, worldPos, mesh, onlyLight, blockData, block, BlockColors.ExtractColor(rgb));
        }

        /// <summary>
        /// The faces of the face mask, tinted with color and lit by the block's own cell.
        /// </summary>
        protected bool BuildOwnLight(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, Color color)
        {
            var faceMask = blockData.FacesMask;
            if (faceMask == 0)
                return false;
            if (faceMask == Block.Full)
                return true;

            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;
                if (!onlyLight)
                    BuildFace(Faces[i], block, localPos, mesh, block.Vertices[i], blockData.Metadata);
                BuildFaceLight(Faces[i], worldPos, mesh, color, block.Vertices[i].Length);
            }

            return true;
        }
    }
}
