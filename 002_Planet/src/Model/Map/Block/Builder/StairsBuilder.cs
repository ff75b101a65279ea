/*
 * Builds the mesh for a stair block as a full-width, half-height slab plus one or two narrower
 * step pieces on the other vertical half. Build reads the facing from the low two bits of the
 * block data and a raise flag from bit 4. It asks the block which neighbours on either side of
 * that facing form a corner, then makes two or three passes over one six-quad slab template,
 * shrinking and lifting its corners on each pass after the first. Each visible face adds indices,
 * vertices and UVs unless only light is wanted, and it adds light either way. BuildSimple makes a
 * fixed two-piece model with no neighbour or visibility checks.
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
    public class StairsBuilder : BlockBuilder, IStairsBuilder
    {
        /// <summary>
        /// Moves the template, which is centred on the origin in -0.5..0.5, into the 0..1 cell at
        /// localPos.
        /// </summary>
        private readonly Vector3 _correction = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Six quads of a lower half slab, with x and z in -0.5..0.5 and y in -0.5..0: the sides at
        /// z=+0.5, z=-0.5, x=+0.5 and x=-0.5, then the top at y=0 and the bottom at y=-0.5. Index i
        /// is paired with Faces[i] and with bit i of the visible-face mask.
        /// </summary>
        private readonly Vector3[][] _vertices =
        {
            new[]
            {
                new Vector3(-0.5f, -0.5f, 0.5f),
                new Vector3(-0.5f, 0f, 0.5f),
                new Vector3(0.5f, 0f, 0.5f),
                new Vector3(0.5f, -0.5f, 0.5f)
            },
            new[]
            {
                new Vector3(0.5f, -0.5f, -0.5f),
                new Vector3(0.5f, 0f, -0.5f),
                new Vector3(-0.5f, 0f, -0.5f),
                new Vector3(-0.5f, -0.5f, -0.5f)
            },
            new[]
            {
                new Vector3(0.5f, -0.5f, 0.5f),
                new Vector3(0.5f, 0f, 0.5f),
                new Vector3(0.5f, 0f, -0.5f),
                new Vector3(0.5f, -0.5f, -0.5f)
            },
            new[]
            {
                new Vector3(-0.5f, -0.5f, -0.5f),
                new Vector3(-0.5f, 0f, -0.5f),
                new Vector3(-0.5f, 0f, 0.5f),
                new Vector3(-0.5f, -0.5f, 0.5f)
            },
            new[]
            {
                new Vector3(0.5f, 0f, -0.5f),
                new Vector3(0.5f, 0f, 0.5f),
                new Vector3(-0.5f, 0f, 0.5f),
                new Vector3(-0.5f, 0f, -0.5f)
            },
            new[]
            {
                new Vector3(-0.5f, -0.5f, -0.5f),
                new Vector3(-0.5f, -0.5f, 0.5f),
                new Vector3(0.5f, -0.5f, 0.5f),
                new Vector3(0.5f, -0.5f, -0.5f)
            }
        };

        public StairsBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        public override Vector3[][] Vertices => _vertices;

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Model.Map.Block.Block block, int rgb = -1)
        {
            var cube = (StairsBlock) block;
            // When bit 4 of Data is set, offset is 1 and the vertical halves swap: the full slab
            // moves to the upper half of the cell and the steps move to the lower half.
            var offset = (blockData.Data & 4) == 4 ? 1 : 0;
            var neighbor1 = new Vector3i();
            var neighbor2 = new Vector3i();

            // The low two bits pick the axis on which the two neighbours are looked up, and
            // neighbor2 is the opposite direction of neighbor1 in every case.
            switch (blockData.Data & 3)
            {
                case 3:
                    neighbor1 = Vector3i.Forward;
                    neighbor2 = Vector3i.Back;
                    break;
                case 1:
                    neighbor1 = Vector3i.Right;
                    neighbor2 = Vector3i.Left;
                    break;
                case 2:
                    neighbor1 = Vector3i.Back;
                    neighbor2 = Vector3i.Forward;
                    break;
                case 0:
                    neighbor1 = Vector3i.Left;
                    neighbor2 = Vector3i.Right;
                    break;
            }

            // Below, the results are compared with 1 and -1, and only those values trim a corner.
            // A non-zero neighborHalf1 also lengthens the pass loop by its absolute value.
            var neighborHalf1 = cube.CheckNeighborBlock(worldPos, worldPos + neighbor1);
            var neighborHalf2 = cube.CheckNeighborBlock(worldPos, worldPos + neighbor2);
            // Pass 0 draws the full slab and pass 1 draws the step over half the footprint. Pass 2
            // runs only when neighborHalf1 is non-zero and adds a second step piece.
            for (var half = 0; half < 2 + MathU.Abs(neighborHalf1); half++)
            {
                // The mask is fetched again on each pass. A zero mask ends the whole build with
                // false and Full ends it with true; in both cases anything added by earlier passes
                // stays in the mesh.
                var faces = cube.GetVisibleFaces(blockData, worldPos, half);
                if (faces == 0)
                {
                    return false;
                }

                if (faces == Block.Full)
                {
                    return true;
                }

                for (var i = 0; i < Faces.Length; i++)
                {
                    if ((faces & (1 << i)) == 0)
                    {
                        continue;
                    }

                    // The clone keeps the shared template unchanged. In light-only mode it is used
                    // only for its length of four.
                    var vertices = (Vector3[]) Vertices[i].Clone();
                    if (!onlyLight)
                    {
                        var uvReverse = false;
                        for (var q = 0; q < Vertices[i].Length; q++)
                        {
                            var delta = Vector3.zero;
                            var neighbor1Offset = Vector3.zero;
                            var neighbor2Offset = Vector3.zero;
                            // Once subtracted, an offset for a value of 1 pulls x=-0.5 corners and
                            // z=+0.5 corners to 0. For -1 it pulls x=+0.5 and z=-0.5 corners to 0.
                            // Each facing case below uses only the component that lies across its
                            // own axis.
                            if (neighborHalf2 == 1)
                            {
                                neighbor2Offset = new Vector3(MathU.Min(Vertices[i][q].x, 0f), 0f,
                                    MathU.Max(Vertices[i][q].z, 0f));
                            }
                            else if (neighborHalf2 == -1)
                            {
                                neighbor2Offset = new Vector3(MathU.Max(Vertices[i][q].x, 0f), 0f,
                                    MathU.Min(Vertices[i][q].z,
                                        0f));
                            }

                            if (neighborHalf1 == 1)
                            {
                                neighbor1Offset = new Vector3(MathU.Min(Vertices[i][q].x, 0f), 0f,
                                    MathU.Max(Vertices[i][q].z, 0f));
                            }
                            else if (neighborHalf1 == -1)
                            {
                                neighbor1Offset = new Vector3(MathU.Max(Vertices[i][q].x, 0f), 0f,
                                    MathU.Min(Vertices[i][q].z,
                                        0f));
                            }

                            // Each facing halves the footprint along its own axis and takes the
                            // cross-axis trim from the neighbour offset. Worked for case 0 with no
                            // corner: a corner at x=-0.5 gets delta.x=-0.5 and moves to x=0, while
                            // one at x=+0.5 gets 0 and stays, so the step covers x 0..0.5 and the
                            // full z range. On pass 2 with neighborHalf2 at 0, the other half, x
                            // -0.5..0, is kept instead and trimmed in z by neighbor1Offset.
                            switch (blockData.Data & 3)
                            {
                                case 3:
                                    // On step passes, the two side faces that the halving shortens
                                    // read their texture reversed. On pass 0 the flag stays false.
                                    if (i == 2 || i == 3)
                                    {
                                        uvReverse = half != 0;
                                    }

                                    delta = new Vector3(neighbor2Offset.x, 0f, MathU.Max(Vertices[i][q].z, 0f));
                                    if (half > 1 && neighborHalf2 == 0)
                                    {
                                        delta = new Vector3(neighbor1Offset.x, 0f, MathU.Min(Vertices[i][q].z, 0f));
                                    }

                                    break;
                                case 1:
                                    if (i == 0 || i == 1)
                                    {
                                        uvReverse = half != 0;
                                    }

                                    delta = new Vector3(MathU.Max(Vertices[i][q].x, 0f), 0f, neighbor2Offset.z);
                                    if (half > 1 && neighborHalf2 == 0)
                                    {
                                        delta = new Vector3(MathU.Min(Vertices[i][q].x, 0f), 0f, neighbor1Offset.z);
                                    }

                                    break;
                                case 2:
                                    if (i == 2 || i == 3)
                                    {
                                        uvReverse = half != 0;
                                    }

                                    delta = new Vector3(neighbor2Offset.x, 0f, MathU.Min(Vertices[i][q].z, 0f));
                                    if (half > 1 && neighborHalf2 == 0)
                                    {
                                        delta = new Vector3(neighbor1Offset.x, 0f, MathU.Max(Vertices[i][q].z, 0f));
                                    }

                                    break;
                                case 0:
                                    if (i == 0 || i == 1)
                                    {
                                        uvReverse = half != 0;
                                    }

                                    delta = new Vector3(MathU.Min(Vertices[i][q].x, 0f), 0f, neighbor2Offset.z);
                                    if (half > 1 && neighborHalf2 == 0)
                                    {
                                        delta = new Vector3(MathU.Max(Vertices[i][q].x, 0f), 0f, neighbor1Offset.z);
                                    }

                                    break;
                            }

                            // With m = min(half, 1) and offset 0, pass 0 has m 0, so the slab
                            // keeps the template's shape. Later passes raise y by 0.5 into the
                            // upper half and pull x and z in by delta. With offset 1, pass 0 is
                            // raised by 0.5 and later passes keep the template height, which swaps
                            // the halves.
                            vertices[q] = Vertices[i][q] - new Vector3(MathU.Min(half, 1) * delta.x,
                                MathU.Min(half, 1) * -0.5f - (offset * 0.5f - offset * MathU.Min(half, 1)),
                                MathU.Min(half, 1) * delta.z);
                        }

                        var indices = mesh.GetIndices(AtlasResources.GetAtlas(cube));
                        var uv = cube.GetFace(Faces[i], CardinalDirections.North, blockData.Metadata);
                        // Any third pass, and any step pass next to a corner on the neighbor2
                        // side, forces the reversed top texture, overriding what the facing chose.
                        if (half > 1 || half > 0 && neighborHalf2 != 0)
                        {
                            uvReverse = true;
                        }
                        // Step pieces take their texture from GetTopFace; only the full slab uses
                        // the North face with Metadata.
                        if (half > 0)
                        {
                            uv = cube.GetTopFace(Faces[i], blockData, uvReverse);
                        }
                        BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
                        BuildUtils.AddVertices(mesh.Vertices, vertices, (Vector3) localPos + _correction);
                        BuildUtils.AddFaceUV(uv, mesh.Uv);
                    }
                    // Light is added for every visible face on every pass, including light-only
                    // mode, with one value for each of the quad's four vertices.
                    var alphaCoord = worldPos + cube.GetAlphaCoords(Faces[i]);
                    BuildFaceLight(Faces[i], alphaCoord, mesh, UnityEngine.Color.white, vertices.Length);
                }
            }
            return true;
        }

        public override IMeshData BuildSimple(Model.Map.Block.Block block, byte metadata = 0)
        {
            // Builds two fixed pieces with no neighbour or visibility checks. On both passes it
            // skips any face whose North texture rect is Rect.zero.
            var mesh = (StairsBlock) block;
            IMeshData data = MeshDataFactory.Create();
            for (var half = 0; half < 2; half++)
            {
                for (var i = 0; i < Faces.Length; i++)
                {
                    var face = Faces[i];
                    if (mesh.GetFace(face, CardinalDirections.North, metadata).Equals(Rect.zero))
                    {
                        continue;
                    }

                    var vertices = (Vector3[]) Vertices[i].Clone();
                    for (var j = 0; j < Vertices[i].Length; j++)
                    {
                        // Pass 0 is the template as it stands. On pass 1, corners at x=-0.5 move
                        // to 0 and y rises by 0.5, so the step covers x 0..0.5 in the upper half.
                        vertices[j] = Vertices[i][j] - new Vector3(half * MathU.Min(Vertices[i][j].x, 0f),
                            half * -0.5f, 0f);
                    }

                    // No _correction is added here, so the model stays centred on the origin.
                    BuildFace(face, mesh, Vector3.zero, data, vertices, metadata);
                }
            }

            return data;
        }
    }
}
