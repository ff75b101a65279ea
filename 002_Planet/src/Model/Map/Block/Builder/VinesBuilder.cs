using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds vines as a thin quad close to each side they hang on (the face bits the vines block
    /// sets from its metadata), seen from both sides and tinted with the foliage colour of the
    /// biome.
    /// </summary>
    public class VinesBuilder : BlockBuilder
    {
        /// <summary>
        /// How far the quads stand off the side they cling to.
        /// </summary>
        private const float Inset = 1f / 16;

        private readonly IBiomeColorService _biomeColorService;
        private readonly Vector3[][] _vertices;

        public VinesBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IBiomeColorService biomeColorService)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _biomeColorService = biomeColorService;
            // The cube's faces moved inwards by the inset: each quad hangs just inside its side.
            _vertices = Bounds2Vertices(Vector3.one);
            for (var i = 0; i < _vertices.Length; i++)
            {
                var normal = (Vector3) Vector3i.Directions[i];
                for (var j = 0; j < _vertices[i].Length; j++)
                    _vertices[i][j] -= normal * Inset;
            }
        }

        public override Vector3[][] Vertices => _vertices;

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            var faceMask = blockData.FacesMask;
            if (faceMask == 0)
                return false;

            Color color = _biomeColorService.GetFoliageColor(Map, worldPos);
            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;
                var front = _vertices[i];
                var back = new[] {front[3], front[2], front[1], front[0]};
                if (!onlyLight)
                {
                    BuildFace(Faces[i], block, localPos, mesh, front, blockData.Metadata);
                    BuildFace(Faces[i], block, localPos, mesh, back, blockData.Metadata);
                }

                BuildFaceLight(Faces[i], worldPos, mesh, color, 8);
            }

            return true;
        }
    }
}
