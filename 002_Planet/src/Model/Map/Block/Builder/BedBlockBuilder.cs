/*
 * Builds a bed as a unit box whose quads at index 4 and 5 are lowered. The box is turned a quarter
 * turn at a time about the cell centre by the low bits of the block data. Every drawn face takes
 * its light as a top face.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Data;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    public class BedBlockBuilder : BlockBuilder, IBedBlockBuilder
    {
        public BedBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        /// <summary>
        /// Rebuilt on every read from a unit box: all vertices of array 4 are set to height 0.5625
        /// and all of array 5 to 0.1875.
        /// </summary>
        public override Vector3[][] Vertices
        {
            get
            {
                var vertices = Bounds2Vertices(Vector3.one);

                for (var i = 0; i < vertices[4].Length; i++)
                {
                    vertices[4][i].y = 0.5625f;
                }
                for (var i = 0; i < vertices[5].Length; i++)
                {
                    vertices[5][i].y = 0.1875f;
                }

                return vertices;
            }
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            var faceMask = blockData.FacesMask;
            var lightColor = BlockColors.ExtractColor(rgb);

            if (faceMask == 0)
                return false;

            if (faceMask == 128)
                return true;

            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0) continue;

                var face = Faces[i];
                var vertices = RotateVertices(block.Vertices[i], blockData);

                if (!onlyLight)
                    BuildFace(face, block, localPos, mesh, vertices, blockData.Metadata);

                // Each face is lit as CubeFace.Top at worldPos, whatever its own direction.
                BuildFaceLight(CubeFace.Top, worldPos, mesh, lightColor, vertices.Length);
            }

            return true;
        }

        /// <summary>
        /// Pivot handed to RotatePointAroundPivot; its x and z lie at the cell centre.
        /// </summary>
        private readonly Vector3 _rotateAxis = new Vector3(.5f, 1, .5f);

        private Vector3[] RotateVertices(Vector3[] vertices, BlockData blockData)
        {
            var target = new Vector3[vertices.Length];
            // Only the low two bits count, e.g. Data 7 gives 7 & 3 = 3, so 270 degrees. The angle
            // is placed in the y component of the rotation passed to RotatePointAroundPivot.
            var angle = 90f*(blockData.Data & 3);

            for (var i = 0; i < vertices.Length; i++)
            {
                target[i] = MathU.RotatePointAroundPivot(vertices[i], _rotateAxis, new Vector3(0, angle, 0));
            }

            return target;
        }
    }
}
