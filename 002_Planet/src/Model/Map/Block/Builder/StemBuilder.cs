/*
 * Builds a stem plant as the inherited cross, tinted by the grass colour at its world position,
 * and adds one upright side quad when the block reports a connection. The grass colour is
 * multiplied into the packed rgb before it reaches the base build, and the same colour lights the
 * side quad. The cross vertices are shifted and then shifted back around the side quad, so
 * base.Build sees them at their usual heights.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Data;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    public class StemBuilder : CrossBuilder, IStemBuilder
    {
        private readonly IBiomeColorService _biomeColorService;

        /// <summary>
        /// Centres x and z in the cell while y stays at the block floor.
        /// </summary>
        private readonly Vector3 _correction = new Vector3(0.5f, 0f, 0.5f);

        /// <summary>
        /// One vertical quad across the full block width at z=0, from the floor up to height 1.
        /// </summary>
        private readonly Vector3[] _sideVertices =
        {
            new Vector3(-0.5f, 0f, 0f),
            new Vector3(-0.5f, 1f, 0f),
            new Vector3(0.5f, 1f, 0f),
            new Vector3(0.5f, 0f, 0f)
        };

        public StemBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IBiomeColorService biomeColorService)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _biomeColorService = biomeColorService;
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Model.Map.Block.Block block, int rgb = -1)
        {
            // The incoming rgb is unpacked, multiplied by the grass colour and packed again, so
            // base.Build receives the tinted value.
            var color = (UnityEngine.Color) BlockColors.ExtractColor(rgb);
            color *= (UnityEngine.Color) _biomeColorService.GetGrassColor(Map, worldPos);
            rgb = BlockColors.PackColor(color);

            // This edits the inherited Vertices in place, moving them up by 0.5 so they line up
            // with the side quad's 0..1 height range. They are moved back before the cross is
            // built, whatever the connection, so repeated calls don't leave them shifted.
            for (var i = 0; i < Vertices.Length; i++)
            {
                if (MathU.Approximately(Vertices[i].y, 0.5f))
                {
                    Vertices[i] = new Vector3(Vertices[i].x, 1, Vertices[i].z);
                }
                else if (MathU.Approximately(Vertices[i].y, -0.5f))
                {
                    Vertices[i] = new Vector3(Vertices[i].x, 0, Vertices[i].z);
                }
            }

            // A value of -1 means no side quad; any other value is a count of quarter turns.
            // Worked: 1 turns the quad -90 degrees about y, and 2 turns it -180.
            var connection = ((StemBlock) block).GetState(worldPos.X, worldPos.Y, worldPos.Z);
            if (connection != -1)
            {
                var plantRotation = Quaternion.Euler(0f, connection * -90f, 0f);

                // The clone leaves the template untouched and still gives the light call four
                // vertices in light-only mode.
                Vector3[] sideVertices = (Vector3[]) _sideVertices.Clone();
                if (!onlyLight)
                {
                    for (var i = 0; i < _sideVertices.Length; i++)
                    {
                        sideVertices[i] = plantRotation * sideVertices[i];
                    }

                    var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
                    var uv = block.GetFace(CubeFace.Top, CardinalDirections.North, 0);

                    BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
                    BuildUtils.AddVertices(mesh.Vertices, sideVertices, (Vector3) localPos + _correction);
                    BuildUtils.AddFaceUV(uv, mesh.Uv);
                }

                // Light uses the Front alpha coordinates together with the Top face and the tinted
                // colour.
                var alphaCoord = worldPos + block.GetAlphaCoords(CubeFace.Front);
                BuildFaceLight(CubeFace.Top, alphaCoord, mesh, color, _sideVertices.Length);
            }

            // The round trip returns every vertex to where it began only if none started at y 0 or
            // 1. Such a vertex would be moved down by half a block here.
            for (var i = 0; i < Vertices.Length; i++)
            {
                if (MathU.Approximately(Vertices[i].y, 1f))
                {
                    Vertices[i] = new Vector3(Vertices[i].x, 0.5f, Vertices[i].z);
                }
                else if (MathU.Approximately(Vertices[i].y, 0f))
                {
                    Vertices[i] = new Vector3(Vertices[i].x, -0.5f, Vertices[i].z);
                }
            }

            return base.Build(localPos, worldPos, mesh, onlyLight, blockData, block, rgb);
        }
    }
}
