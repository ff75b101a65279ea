/*
 * Builds a trapdoor as a panel 0.1875 thick lying at the top of the cell, turned and moved by the
 * low three bits of its data. Build checks the visible-face mask and adds each visible face's
 * geometry through BuildFace, which rotates the template quad and adds the offset from GetOffset.
 * Light for each face uses the face and alpha coordinates the block maps for that data.
 * BuildSimple reuses the base model and lifts it by half a block.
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
    public class TrapDoorBuilder : BlockBuilder, ITrapDoorBuilder
    {
        /// <summary>
        /// Moves the origin-centred vertices into the cell.
        /// </summary>
        private readonly Vector3 _correction = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Six quads of a panel with x and z in -0.5..0.5 and y in 0.3125..0.5. Index i is paired
        /// with Faces[i] and with bit i of the face mask.
        /// </summary>
        private readonly Vector3[][] _vertices =
        {
            new[]
            {
                new Vector3(0.5f, 0.5f, 0.5f),
                new Vector3(0.5f, 0.3125f, 0.5f),
                new Vector3(-0.5f, 0.3125f, 0.5f),
                new Vector3(-0.5f, 0.5f, 0.5f)
            },
            new[]
            {
                new Vector3(-0.5f, 0.5f, -0.5f),
                new Vector3(-0.5f, 0.3125f, -0.5f),
                new Vector3(0.5f, 0.3125f, -0.5f),
                new Vector3(0.5f, 0.5f, -0.5f)
            },
            new[]
            {
                new Vector3(0.5f, 0.5f, -0.5f),
                new Vector3(0.5f, 0.3125f, -0.5f),
                new Vector3(0.5f, 0.3125f, 0.5f),
                new Vector3(0.5f, 0.5f, 0.5f)
            },
            new[]
            {
                new Vector3(-0.5f, 0.5f, 0.5f),
                new Vector3(-0.5f, 0.3125f, 0.5f),
                new Vector3(-0.5f, 0.3125f, -0.5f),
                new Vector3(-0.5f, 0.5f, -0.5f)
            },
            new[]
            {
                new Vector3(-0.5f, 0.5f, -0.5f),
                new Vector3(0.5f, 0.5f, -0.5f),
                new Vector3(0.5f, 0.5f, 0.5f),
                new Vector3(-0.5f, 0.5f, 0.5f)
            },
            new[]
            {
                new Vector3(0.5f, 0.3125f, -0.5f),
                new Vector3(-0.5f, 0.3125f, -0.5f),
                new Vector3(-0.5f, 0.3125f, 0.5f),
                new Vector3(0.5f, 0.3125f, 0.5f)
            }
        };

        public TrapDoorBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService,
                meshDataFactory, options)
        {
        }

        public override Vector3[][] Vertices => _vertices;

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Model.Map.Block.Block block, int rgb = -1)
        {
            var cube = (TrapDoorBlock) block;
            // Computed once for all faces; it is non-zero only when bit 4 of Data is set.
            var offset = GetOffset(blockData.Data);
            var facesMask = blockData.FacesMask;
            // A mask of 0 reports false, and Full returns true without adding anything.
            if (facesMask == 0)
            {
                return false;
            }

            if (facesMask == Model.Map.Block.Block.Full)
            {
                return true;
            }

            for (var i = 0; i < Faces.Length; i++)
            {
                var mask = 1 << i;
                if ((facesMask & mask) != 0)
                {
                    var face = Faces[i];
                    if (!onlyLight)
                    {
                        BuildFace(face, cube, (Vector3) localPos, mesh, blockData.Data, offset);
                    }
                    // Geometry picks its template quad by the untransformed face, but light is
                    // looked up for the face the block reports after transforming it for this
                    // data.
                    var transformFace = cube.GetTransformFace((CubeFace) i, blockData);
                    var alphaCoord = worldPos + cube.GetAlphaCoords(transformFace, blockData.Data);

                    // Adds one light value for each of the quad's four vertices.
                    BuildFaceLight(transformFace, alphaCoord, mesh, UnityEngine.Color.white, Vertices[i].Length);
                }
            }

            return true;
        }

        public override IMeshData BuildSimple(Model.Map.Block.Block block, byte metaData = 0)
        {
            IMeshData simpleData = base.BuildSimple(block, metaData);
            // Half a block upward, on top of whatever the base model produced.
            simpleData.Translate(Vector3.up / 2f);
            return simpleData;
        }

        private void BuildFace(CubeFace face, TrapDoorBlock cube, Vector3 position,
            IMeshData mesh, byte data, Vector3 offset = default)
        {
            var indices = mesh.GetIndices(AtlasResources.GetAtlas(cube));
            var uv = cube.GetFace(face, CardinalDirections.None, data);
            // Bit 4 stands the panel up with a 90 degree turn about x, and the low two bits pick
            // the yaw. Worked: 0 gives 270, 1 gives 360, and 3 gives 540, which is the same as
            // 180.
            var xAngle = (data & 4) == 4 ? 90 : 0;
            var yAngle = 270 + 90 * (data & 3);

            BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);

            Vector3[] fVertices = new Vector3[4];
            for (var i = 0; i < fVertices.Length; i++)
            {
                var xyzFaceVertices = Vertices[(int) face][i];
                // Rotation is about the origin, and the offset is added after it, before
                // _correction. Worked for data 4: x 90 then y 270 carries the panel's y range
                // 0.3125..0.5 to x -0.5..-0.3125. The offset of 0.8125 then moves it to about
                // 0.3125..0.5, short by ZFightingOffset.
                var transform = Quaternion.Euler(xAngle, yAngle, 0) * xyzFaceVertices + offset;
                fVertices[i] = transform;
            }

            BuildUtils.AddVertices(mesh.Vertices, fVertices, position + _correction);
            BuildUtils.AddFaceUV(uv, mesh.Uv);
        }

        /// <summary>
        /// Only values 4 to 7 of the low three bits give an offset, each 0.8125 along one axis less
        /// ZFightingOffset. 0.8125 is 0.5 + 0.3125, the shift that moves a span of -0.5..-0.3125
        /// onto 0.3125..0.5.
        /// </summary>
        private Vector3 GetOffset(byte metaData)
        {
            switch (metaData & 7)
            {
                case 4:
                    return new Vector3(0.8125f - ZFightingOffset, 0f, 0f);
                case 5:
                    return new Vector3(0f, 0f, -0.8125f + ZFightingOffset);
                case 6:
                    return new Vector3(-0.8125f + ZFightingOffset, 0f, 0f);
                case 7:
                    return new Vector3(0f, 0f, 0.8125f - ZFightingOffset);
                default:
                    return Vector3.zero;
            }
        }
    }
}
