using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a block tinted with the colour its metadata names (wool, stained clay, carpet);
    /// with SimpleLight, as for stained glass, it is lit by its own cell.
    /// </summary>
    public class ColoredBlockBuilder : SimpleLightBlockBuilder, IColoredBlockBuilder
    {
        public ColoredBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, bool simpleLight = false)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            SimpleLight = simpleLight;
        }

        public bool SimpleLight { get; }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            var color = rgb == -1 ? (Color32) block.GetColor(blockData.Metadata) : BlockColors.ExtractColor(rgb);
            if (SimpleLight)
                return BuildOwnLight(localPos, worldPos, mesh, onlyLight, blockData, block, color);
            return BuildTinted(localPos, worldPos, mesh, onlyLight, blockData, block, color);
        }

        /// <summary>
        /// The faces of the face mask, tinted with color and lit by the cells they look into.
        /// </summary>
        protected bool BuildTinted(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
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
                BuildFaceLight(block, Faces[i], worldPos, mesh, block.Vertices[i].Length, null, onlyLight, color);
            }

            return true;
        }
    }
}
