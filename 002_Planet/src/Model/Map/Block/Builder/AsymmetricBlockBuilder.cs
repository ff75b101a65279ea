/*
 * Builds the faces of an asymmetric block from the block's own vertex arrays. The arrays are
 * turned toward a direction derived from metadata and world position, then shifted by the block's
 * offset. Light is computed for the face as turned, so lighting follows the block's orientation.
 */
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
    public class AsymmetricBlockBuilder : BlockBuilder, IAsymmetricBlockBuilder
    {
        public AsymmetricBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        /// <summary>
        /// Returns false for an empty mask and true with nothing added for mask 128; otherwise it
        /// handles each face whose bit is set.
        /// </summary>
        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            var affectedBlock = (AsymmetricBlock) block;
            var direction = block.GetDirection(blockData.Metadata, worldPos);
            var oldVertices = block.Vertices;
            var faceMask = blockData.FacesMask;
            var lightColor = BlockColors.ExtractColor(rgb);

            if (faceMask == 0)
                return false;

            if (faceMask == 128)
                return true;

            var translate = affectedBlock.GetOffset(blockData.Metadata, worldPos);

            // Null unless fancy graphics is on; when it exists, the same dictionary is passed to
            // BuildFaceLight for every face of this block.
            Dictionary<Vector3i, Vector2> checkedFluids = null;
            if (Options.FancyGraphics)
                checkedFluids = new Dictionary<Vector3i, Vector2>();

            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;

                var face = Faces[i];

                if (!onlyLight)
                {
                    // Cloned so that turning and shifting leave the block's shared arrays
                    // unchanged; Vector3 is a struct, so the clone holds its own values.
                    var v = (Vector3[])oldVertices[i].Clone();

                    if (direction != CardinalDirections.None)
                    {
                        var rot = affectedBlock.DirectionToRotation(direction);
                        for (var j = 0; j < v.Length; j++)
                        {
                            v[j] = rot*v[j];
                        }
                    }

                    // The offset is added after rotation, so the offset itself is not turned by
                    // the direction.
                    for (var j = 0; j < v.Length; j++)
                    {
                        v[j] += translate;
                    }

                    BuildFace(face, block, localPos, mesh, v, blockData.Metadata);
                }

                var transformedFace = block.TransformFace(face, direction);
                // The vertex count is taken from the untransformed array, which has the same
                // length as the transformed clone.
                BuildFaceLight(block, transformedFace, worldPos, mesh, oldVertices[i].Length, checkedFluids, onlyLight, lightColor);
            }
            

            return true;
        }
    }
}
