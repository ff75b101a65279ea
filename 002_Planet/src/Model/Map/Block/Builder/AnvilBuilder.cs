/*
 * Builds the mesh and lighting for an anvil made of four stacked boxes: a low base slab, a thin
 * step, a narrow neck and a wide top block. Each box is given as quads of four vertices centred on
 * the origin. Build walks every part and face, and draws a face when its mask bit is set or
 * CheckVisibleFace forces it. It appends light for each face it draws, even in light-only passes.
 * BuildSimple makes an unlit model for display by skipping faces with no texture. Both paths call
 * BuildFace, which turns each quad by the metadata and shifts it into the block's cell.
 */
using System.Collections.Generic;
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
    public class AnvilBuilder : BlockBuilder, IAnvilBuilder
    {
        /// <summary>
        /// Base slab, 0.75 wide on x and z and 0.25 high; quad j is paired with Faces[j] in Build
        /// and BuildSimple.
        /// </summary>
        private static readonly Vector3[][] Part1Vertices = {
            new [] {
                new Vector3(-0.375f, 0, 0.375f),
                new Vector3(-0.375f, 0.25f, 0.375f),
                new Vector3(0.375f, 0.25f, 0.375f),
                new Vector3(0.375f, 0, 0.375f)
            },
            new[] {
                new Vector3(0.375f, 0, -0.375f),
                new Vector3(0.375f, 0.25f, -0.375f),
                new Vector3(-0.375f, 0.25f, -0.375f),
                new Vector3(-0.375f, 0, -0.375f)
            },
            new[] {
                new Vector3(0.375f, 0, 0.375f),
                new Vector3(0.375f, 0.25f, 0.375f),
                new Vector3(0.375f, 0.25f, -0.375f),
                new Vector3(0.375f, 0, -0.375f)
            },
            new[] {
                new Vector3(-0.375f, 0, -0.375f),
                new Vector3(-0.375f, 0.25f, -0.375f),
                new Vector3(-0.375f, 0.25f, 0.375f),
                new Vector3(-0.375f, 0, 0.375f)
            },
            new[] {
                new Vector3(0.375f, 0.25f, -0.375f),
                new Vector3(0.375f, 0.25f, 0.375f),
                new Vector3(-0.375f, 0.25f, 0.375f),
                new Vector3(-0.375f, 0.25f, -0.375f)
            },
            new[] {
                new Vector3(-0.375f, 0, -0.375f),
                new Vector3(-0.375f, 0, 0.375f),
                new Vector3(0.375f, 0, 0.375f),
                new Vector3(0.375f, 0, -0.375f)
            }
        };

        /// <summary>
        /// Step from y 0.25 to 0.3125 with only five quads, so the inner loops never reach Faces[5]
        /// for this part.
        /// </summary>
        private static readonly Vector3[][] Part2Vertices = {
            new [] {
                new Vector3(-0.3125f, 0.25f, 0.25f),
                new Vector3(-0.3125f, 0.3125f, 0.25f),
                new Vector3(0.3125f, 0.3125f, 0.25f),
                new Vector3(0.3125f, 0.25f, 0.25f)
            },
            new[] {
                new Vector3(0.3125f, 0.25f, -0.25f),
                new Vector3(0.3125f, 0.3125f, -0.25f),
                new Vector3(-0.3125f, 0.3125f, -0.25f),
                new Vector3(-0.3125f, 0.25f, -0.25f)
            },
            new[] {
                new Vector3(0.3125f, 0.25f, 0.25f),
                new Vector3(0.3125f, 0.3125f, 0.25f),
                new Vector3(0.3125f, 0.3125f, -0.25f),
                new Vector3(0.3125f, 0.25f, -0.25f)
            },
            new[] {
                new Vector3(-0.3125f, 0.25f, -0.25f),
                new Vector3(-0.3125f, 0.3125f, -0.25f),
                new Vector3(-0.3125f, 0.3125f, 0.25f),
                new Vector3(-0.3125f, 0.25f, 0.25f)
            },
            new[] {
                new Vector3(0.3125f, 0.3125f, -0.25f),
                new Vector3(0.3125f, 0.3125f, 0.25f),
                new Vector3(-0.3125f, 0.3125f, 0.25f),
                new Vector3(-0.3125f, 0.3125f, -0.25f)
            }
            
        };

        /// <summary>
        /// Neck from y 0.3125 to 0.625, made of four vertical quads only, so it has no top or
        /// underside.
        /// </summary>
        private static readonly Vector3[][] Part3Vertices = {
            new [] {
                new Vector3(-0.25f, 0.3125f, 0.125f),
                new Vector3(-0.25f, 0.625f, 0.125f),
                new Vector3(0.25f, 0.625f, 0.125f),
                new Vector3(0.25f, 0.3125f, 0.125f)
            },
            new[] {
                new Vector3(0.25f, 0.3125f, -0.125f),
                new Vector3(0.25f, 0.625f, -0.125f),
                new Vector3(-0.25f, 0.625f, -0.125f),
                new Vector3(-0.25f, 0.3125f, -0.125f)
            },
            new[] {
                new Vector3(0.25f, 0.3125f, 0.125f),
                new Vector3(0.25f, 0.625f, 0.125f),
                new Vector3(0.25f, 0.625f, -0.125f),
                new Vector3(0.25f, 0.3125f, -0.125f)
            },
            new[] {
                new Vector3(-0.25f, 0.3125f, -0.125f),
                new Vector3(-0.25f, 0.625f, -0.125f),
                new Vector3(-0.25f, 0.625f, 0.125f),
                new Vector3(-0.25f, 0.3125f, 0.125f)
            }
        };

        /// <summary>
        /// Top block from y 0.625 to 1, spanning the full cell on x (±0.5) and 0.625 on z.
        /// </summary>
        private static readonly Vector3[][] Part4Vertices = {
            new [] {
                new Vector3(-0.5f, 0.625f, 0.3125f),
                new Vector3(-0.5f, 1, 0.3125f),
                new Vector3(0.5f, 1, 0.3125f),
                new Vector3(0.5f, 0.625f, 0.3125f)
            },
            new[] {
                new Vector3(0.5f, 0.625f, -0.3125f),
                new Vector3(0.5f, 1, -0.3125f),
                new Vector3(-0.5f, 1, -0.3125f),
                new Vector3(-0.5f, 0.625f, -0.3125f)
            },
            new[] {
                new Vector3(0.5f, 0.625f, 0.3125f),
                new Vector3(0.5f, 1, 0.3125f),
                new Vector3(0.5f, 1, -0.3125f),
                new Vector3(0.5f, 0.625f, -0.3125f)
            },
            new[] {
                new Vector3(-0.5f, 0.625f, -0.3125f),
                new Vector3(-0.5f, 1, -0.3125f),
                new Vector3(-0.5f, 1, 0.3125f),
                new Vector3(-0.5f, 0.625f, 0.3125f)
            },
            new[] {
                new Vector3(0.5f, 1, -0.3125f),
                new Vector3(0.5f, 1, 0.3125f),
                new Vector3(-0.5f, 1, 0.3125f),
                new Vector3(-0.5f, 1, -0.3125f)
            },
            new[] {
                new Vector3(-0.5f, 0.625f, -0.3125f),
                new Vector3(-0.5f, 0.625f, 0.3125f),
                new Vector3(0.5f, 0.625f, 0.3125f),
                new Vector3(0.5f, 0.625f, -0.3125f)
            }
        };

        /// <summary>
        /// Parts in build order; the part number is index plus one, and GetFace and
        /// CheckVisibleFace use it to tell the parts apart.
        /// </summary>
        private readonly Vector3[][][] _allVertices = {Part1Vertices, Part2Vertices, Part3Vertices, Part4Vertices};
        /// <summary>
        /// The vertices sit around the origin, so rotating about Vector3.up turns the anvil about
        /// its own centre; this offset then moves them into the 0..1 cell, e.g. x -0.375 becomes
        /// 0.125.
        /// </summary>
        private readonly Vector3 _correction = new Vector3(0.5f, 0, 0.5f);

        public AnvilBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService, IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        /// <summary>
        /// Returns false when no face bit is set, and true without adding anything when the mask
        /// equals 128. Otherwise it adds geometry (unless onlyLight) and light for every part face
        /// that passes the mask or CheckVisibleFace.
        /// </summary>
        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight, BlockData blockData, Block block, int rgb = -1)
        {
            var affectedBlock = (AnvilBlock) block;
            var lightColor = BlockColors.ExtractColor(rgb);
            var faceMask = blockData.FacesMask;

            if (faceMask == 0)
                return false;
            if (faceMask == 128)
                return true;

            for (var i = 0; i < _allVertices.Length; i++)
            {
                var partNumber = i + 1;
                for (var j = 0; j < _allVertices[i].Length; j++)
                {
                    var face = Faces[j];
                    // Bit j of the mask covers face j of all four parts at once, e.g. a mask of 1
                    // marks Faces[0] on every part; forced faces are drawn even when their bit is
                    // clear.
                    if ((faceMask & 1 << j) != 0 || CheckVisibleFace(partNumber, face))
                    {
                        // Only the geometry is skipped in light-only passes; light is still added
                        // below, so it is produced for exactly the faces a full pass would draw.
                        if (!onlyLight)
                            BuildFace(face, partNumber, affectedBlock, localPos, mesh, _allVertices[i][j], blockData.Metadata);
                        
                        // Light is read at worldPos shifted by the face-specific offset from
                        // GetAlphaCoords, so different faces can sample different cells.
                        var lightPos = worldPos + affectedBlock.GetAlphaCoords(face);
                        BuildFaceLight(face, lightPos, mesh, lightColor);
                    } 
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a standalone model at the origin from every part face whose rect is not
        /// Rect.zero, with no mask and no light. The metaData argument is not handed to BuildFace,
        /// which falls back to 0, so the model is not rotated.
        /// </summary>
        public override IMeshData BuildSimple(Block block, byte metaData = 0)
        {
            var affectedBlock = (AnvilBlock) block;
            var mesh = MeshDataFactory.Create();

            for (var i = 0; i < _allVertices.Length; i++)
            {
                var partNumber = i + 1;
                for (var j = 0; j < _allVertices[i].Length; j++)
                {
                    var face = Faces[j];
                    if (affectedBlock.GetFace(face, partNumber).Equals(Rect.zero))
                        continue;
                    
                    BuildFace(face, partNumber, (AnvilBlock) block, Vector3.zero, mesh, _allVertices[i][j]);
                }
            }

            return mesh;
        }

        /// <summary>
        /// Appends one quad: indices in the list for the block's atlas, the vertices turned and
        /// moved into place, and UVs from the part's face rect picked with the metadata.
        /// </summary>
        private void BuildFace(CubeFace face, int partNumber, AnvilBlock block, Vector3 position, IMeshData mesh, IList<Vector3> vertices, byte metaData = 0)
        {
            var triangles = mesh.GetIndices(AtlasResources.GetAtlas(block));

            var rect = block.GetFace(face, partNumber, CardinalDirections.None, metaData);

            // Only the low two bits count, giving 0 to 3 quarter turns, e.g. metadata 6 gives 6 &
            // 3 = 2, so -180 degrees; higher bits do not affect rotation.
            var angle = -90*(metaData & 3);

            // The turned copies go into a new array, so the static part arrays shared by every
            // build are not changed.
            var verticesRotated = new Vector3[vertices.Count];

            for (var i = 0; i < verticesRotated.Length; i++)
            {
                var vertex = vertices[i];

                verticesRotated[i] = Quaternion.AngleAxis(angle, Vector3.up)*vertex;
            }

            // Indices are added first, while mesh.Vertices.Count still equals the index of this
            // quad's first vertex; after AddVertices the count would point past the quad.
            BuildUtils.AddFaceIndices(mesh.Vertices.Count, triangles);
            BuildUtils.AddVertices(mesh.Vertices, verticesRotated, position + _correction);
            BuildUtils.AddFaceUV(rect, mesh.Uv);
        }

        /// <summary>
        /// True for part 4 only on CubeFace.Bottom, that part's underside at y 0.625 inside the
        /// cell, and for parts 1 to 3 on every face except CubeFace.Bottom; all other faces depend
        /// on their mask bit.
        /// </summary>
        private bool CheckVisibleFace(int partNumber, CubeFace face)
        {
            return partNumber == 4 && face == CubeFace.Bottom || partNumber != 4 && face != CubeFace.Bottom;
        }
    }
}
