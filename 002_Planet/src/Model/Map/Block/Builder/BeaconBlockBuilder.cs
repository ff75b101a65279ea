/*
 * Builds a beacon from the ordinary cube drawn by the base builder, plus two inner boxes given
 * directly in 0..1 cell coordinates. The inner boxes are a wide, low plinth and a taller central
 * block. Build adds both boxes after the base cube and draws all their faces, lit white.
 * BuildSimple does the same for a standalone model, through a local BuildFace that takes the
 * texture rect directly.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    public class BeaconBlockBuilder : BlockBuilder, IBeaconBlockBuilder
    {
        /// <summary>
        /// Plinth spanning 0.125 to 0.875 on x and z and 0 to 0.1875 in height; six quads, each
        /// paired by index with Faces.
        /// </summary>
        private readonly Vector3[][] _bottomPartVertices =
        {
            new[]
            {
                new Vector3(0.125f, 0, 0.875f),
                new Vector3(0.125f, 0.1875f, 0.875f),
                new Vector3(0.875f, 0.1875f, 0.875f),
                new Vector3(0.875f, 0, 0.875f)
            },
            new[]
            {
                new Vector3(0.875f, 0, 0.125f),
                new Vector3(0.875f, 0.1875f, 0.125f),
                new Vector3(0.125f, 0.1875f, 0.125f),
                new Vector3(0.125f, 0, 0.125f)
            },
            new[]
            {
                new Vector3(0.875f, 0, 0.875f),
                new Vector3(0.875f, 0.1875f, 0.875f),
                new Vector3(0.875f, 0.1875f, 0.125f),
                new Vector3(0.875f, 0, 0.125f)
            },
            new[]
            {
                new Vector3(0.125f, 0, 0.125f),
                new Vector3(0.125f, 0.1875f, 0.125f),
                new Vector3(0.125f, 0.1875f, 0.875f),
                new Vector3(0.125f, 0, 0.875f)
            },
            new[]
            {
                new Vector3(0.875f, 0.1875f, 0.125f),
                new Vector3(0.875f, 0.1875f, 0.875f),
                new Vector3(0.125f, 0.1875f, 0.875f),
                new Vector3(0.125f, 0.1875f, 0.125f)
            },
            new[]
            {
                new Vector3(0.125f, 0, 0.125f),
                new Vector3(0.125f, 0, 0.875f),
                new Vector3(0.875f, 0, 0.875f),
                new Vector3(0.875f, 0, 0.125f)
            }
        };
        /// <summary>
        /// Central block from 0.1875 to 0.8125 on x and z and from 0.1875 to 0.875 in height; it
        /// has five quads, so Faces[5] is never used for it.
        /// </summary>
        private readonly Vector3[][] _centralPartVertices = {
            new[]
            {
                new Vector3(0.1875f, 0.1875f, 0.8125f),
                new Vector3(0.1875f, 0.875f, 0.8125f),
                new Vector3(0.8125f, 0.875f, 0.8125f),
                new Vector3(0.8125f, 0.1875f, 0.8125f)
            },
            new[]
            {
                new Vector3(0.8125f, 0.1875f, 0.1875f),
                new Vector3(0.8125f, 0.875f, 0.1875f),
                new Vector3(0.1875f, 0.875f, 0.1875f),
                new Vector3(0.1875f, 0.1875f, 0.1875f)
            },
            new[]
            {
                new Vector3(0.8125f, 0.1875f, 0.8125f),
                new Vector3(0.8125f, 0.875f, 0.8125f),
                new Vector3(0.8125f, 0.875f, 0.1875f),
                new Vector3(0.8125f, 0.1875f, 0.1875f)
            },
            new[]
            {
                new Vector3(0.1875f, 0.1875f, 0.1875f),
                new Vector3(0.1875f, 0.875f, 0.1875f),
                new Vector3(0.1875f, 0.875f, 0.8125f),
                new Vector3(0.1875f, 0.1875f, 0.8125f)
            },
            new[]
            {
                new Vector3(0.8125f, 0.875f, 0.1875f),
                new Vector3(0.8125f, 0.875f, 0.8125f),
                new Vector3(0.1875f, 0.875f, 0.8125f),
                new Vector3(0.1875f, 0.875f, 0.1875f)
            }
        };

        public BeaconBlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        /// <summary>
        /// The base builder draws the outer cube and handles the mask. The inner boxes ignore the
        /// mask and are added whenever base.Build succeeds and the mask is not 128.
        /// </summary>
        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            // rgb is not forwarded, so the base cube gets that parameter's default value.
            if (!base.Build(localPos, worldPos, mesh, onlyLight, blockData, block))
                return false;

            if (blockData.FacesMask == 128)
                return true;

            for (var i = 0; i < _centralPartVertices.Length; i++)
            {
                var face = Faces[i];

                // Passed as the metadata argument, 2 selects the central block's texture, matching
                // the GetFace lookup with 2 in BuildSimple.
                if (!onlyLight)
                    BuildFace(face, block, localPos, mesh, _centralPartVertices[i], 2);

                var lightPos = worldPos + block.GetAlphaCoords(face);
                // Inner faces are lit plain white instead of the rgb tint, and the call is given
                // the quad's vertex count.
                BuildFaceLight(face, lightPos, mesh, Color.white, _centralPartVertices[i].Length);
            }

            for (var i = 0; i < _bottomPartVertices.Length; i++)
            {
                var face = Faces[i];
                // Metadata 1 selects the plinth texture, matching the lookup with 1 in
                // BuildSimple.
                if (!onlyLight)
                    BuildFace(face, block, localPos, mesh, _bottomPartVertices[i], 1);

                var lightPos = worldPos + block.GetAlphaCoords(face);
                BuildFaceLight(face, lightPos, mesh, Color.white, _bottomPartVertices[i].Length);
            }

            return true;
        }

        /// <summary>
        /// Starts from the base model and appends both inner boxes, skipping any face whose rect is
        /// Rect.zero. metaData only reaches the base call; the inner lookups use North with the
        /// fixed values 2 and 1.
        /// </summary>
        public override IMeshData BuildSimple(Block block, byte metaData = 0)
        {
            var mesh = base.BuildSimple(block, metaData);
            var atlas = AtlasResources.GetAtlas(block);

            for (var i = 0; i < _centralPartVertices.Length; i++)
            {
                var face = Faces[i];
                var beamRect = block.GetFace(face, CardinalDirections.North, 2);
                
                if (beamRect.Equals(Rect.zero)) continue;

                BuildFace(beamRect, mesh, _centralPartVertices[i], atlas);
            }

            for (var i = 0; i < _bottomPartVertices.Length; i++)
            {
                var face = Faces[i];
                var beaconRect = block.GetFace(face, CardinalDirections.North, 1);
                
                if (beaconRect.Equals(Rect.zero)) continue;

                BuildFace(beaconRect, mesh, _bottomPartVertices[i], atlas);
            }

            return mesh;
        }

        /// <summary>
        /// Adds one quad from a given rect with no rotation and no offset, since these vertices are
        /// already in cell coordinates. Indices come first, so they are based on the vertex count
        /// before this quad.
        /// </summary>
        private void BuildFace(Rect texCoord, IMeshData mesh, Vector3[] vertices, IAtlas atlas)
        {
            var inxList = mesh.GetIndices(atlas);

            BuildUtils.AddFaceIndices(mesh.Vertices.Count, inxList);
            BuildUtils.AddVertices(mesh.Vertices, vertices, Vector3.zero);
            BuildUtils.AddFaceUV(texCoord, mesh.Uv);
        }
    }
}
