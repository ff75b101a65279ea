/*
 * Builds a standing sign from three parts: a board whose six quads follow the block's visible-face
 * mask, a four-sided post that is added whatever the mask, and a queued placement of a separate
 * text mesh. All three share one yaw, Metadata times 22.5 degrees, so the sign turns in sixteen
 * steps about the vertical line through the cell centre. Geometry goes into the mesh only when
 * onlyLight is false, but light is added for each visible board face and each post side either
 * way. The text mesh is configured on the main thread through the thread controller.
 */
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Data;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    public class StandingSignBuilder : BlockBuilder, IStandingSignBuilder
    {
        /// <summary>
        /// Passed with the yaw to the text mesh. Its magnitude is just above the board's
        /// half-thickness of 0.0416.
        /// </summary>
        private const float TextMeshOffsetZ = -0.045f;
        private readonly IThreadController _threadController;

        /// <summary>
        /// Post sides form a 0.0832 square column from y 0 up to 0.583, where the board begins. The
        /// four quads are paired by index with Faces[0..3], and the post has no top or bottom quad.
        /// </summary>
        private readonly Vector3[][] _columnVertices =
        {
            new[]
            {
                new Vector3(-0.0416f, 0f, 0.0416f),
                new Vector3(-0.0416f, 0.583f, 0.0416f),
                new Vector3(0.0416f, 0.583f, 0.0416f),
                new Vector3(0.0416f, 0f, 0.0416f),
            },
            new[]
            {
                new Vector3(0.0416f, 0f, -0.0416f),
                new Vector3(0.0416f, 0.583f, -0.0416f),
                new Vector3(-0.0416f, 0.583f, -0.0416f),
                new Vector3(-0.0416f, 0f, -0.0416f),
            },
            new[]
            {
                new Vector3(0.0416f, 0f, 0.0416f),
                new Vector3(0.0416f, 0.583f, 0.0416f),
                new Vector3(0.0416f, 0.583f, -0.0416f),
                new Vector3(0.0416f, 0f, -0.0416f),
            },
            new[]
            {
                new Vector3(-0.0416f, 0f, -0.0416f),
                new Vector3(-0.0416f, 0.583f, -0.0416f),
                new Vector3(-0.0416f, 0.583f, 0.0416f),
                new Vector3(-0.0416f, 0f, 0.0416f),
            }
        };

        /// <summary>
        /// Moves the origin-centred x and z into the cell. The y value is left alone because the
        /// geometry already starts at 0.
        /// </summary>
        private readonly Vector3 _correction = new Vector3(0.5f, 0f, 0.5f);

        /// <summary>
        /// Board: 1 wide, 0.5 tall from y 0.583 to 1.083, and 0.0832 thick, built as six quads.
        /// </summary>
        private readonly Vector3[][] _signVertices =
        {
            new[]
            {
                new Vector3(-0.5f, 0.583f, 0.0416f),
                new Vector3(-0.5f, 1.083f, 0.0416f),
                new Vector3(0.5f, 1.083f, 0.0416f),
                new Vector3(0.5f, 0.583f, 0.0416f),
            },
            new[]
            {
                new Vector3(0.5f, 0.583f, -0.0416f),
                new Vector3(0.5f, 1.083f, -0.0416f),
                new Vector3(-0.5f, 1.083f, -0.0416f),
                new Vector3(-0.5f, 0.583f, -0.0416f),
            },
            new[]
            {
                new Vector3(0.5f, 0.583f, 0.0416f),
                new Vector3(0.5f, 1.083f, 0.0416f),
                new Vector3(0.5f, 1.083f, -0.0416f),
                new Vector3(0.5f, 0.583f, -0.0416f),
            },
            new[]
            {
                new Vector3(-0.5f, 0.583f, -0.0416f),
                new Vector3(-0.5f, 1.083f, -0.0416f),
                new Vector3(-0.5f, 1.083f, 0.0416f),
                new Vector3(-0.5f, 0.583f, 0.0416f),
            },
            new[]
            {
                new Vector3(0.5f, 1.083f, -0.0416f),
                new Vector3(0.5f, 1.083f, 0.0416f),
                new Vector3(-0.5f, 1.083f, 0.0416f),
                new Vector3(-0.5f, 1.083f, -0.0416f),
            },
            new[]
            {
                new Vector3(-0.5f, 0.583f, -0.0416f),
                new Vector3(-0.5f, 0.583f, 0.0416f),
                new Vector3(0.5f, 0.583f, 0.0416f),
                new Vector3(0.5f, 0.583f, -0.0416f),
            }
        };

        /// <summary>
        /// Places the text mesh relative to worldPos; its y of 0.85 lies inside the board's height
        /// range.
        /// </summary>
        private readonly Vector3 _textMeshCorrection = new Vector3(0.5f, 0.85f, 0.5f);

        public StandingSignBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IThreadController threadController)
            : base(atlasResources, lightCalcService,
                meshDataFactory, options)
        {
            _threadController = threadController;
        }

        public override Vector3[][] Vertices => _signVertices;

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight, 
            BlockData blockData, Model.Map.Block.Block block, ITextMeshGameObject textMesh)
        {
            // A mask of 0 means nothing to draw, and the build reports false. Full returns true at
            // once, before the post and text are touched.
            var facesMask = blockData.FacesMask;
            if (facesMask == 0)
            {
                return false;
            }
            if (facesMask == Model.Map.Block.Block.Full)
            {
                return true;
            }

            // Worked: Metadata 4 gives 90 degrees and Metadata 15 gives 337.5.
            var angle = blockData.Metadata * 22.5f;

            for (var i = 0; i < Faces.Length; i++)
            {
                if ((facesMask & (1 << i)) == 0)
                {
                    continue;
                }
                var face = Faces[i];

                if (!onlyLight)
                {
                    // Adds board geometry only; the light call below runs even when this is
                    // skipped.
                    BuildFace(face, block, (Vector3) localPos, mesh, angle);
                }
                var alphaCoord = worldPos + block.GetAlphaCoords(face);

                BuildFaceLight(face, alphaCoord, mesh, UnityEngine.Color.white, Vertices[i].Length);
            }
            // The post ignores the face mask and is built whenever the mask is neither 0 nor Full.
            BuildColumn((Vector3) localPos, worldPos, mesh, (StandingSignBlock) block, onlyLight, angle);
            
            if (!onlyLight && textMesh != null)
            {
                // The text mesh is a Unity object, so its configuration is queued to run on the
                // main thread, and only when geometry is being built.
                _threadController.AddTaskToMainThread(() =>
                {
                    textMesh.SetConfiguration((Vector3) worldPos, angle, TextMeshOffsetZ, _textMeshCorrection);
                });
            }

            return true;
        }

        /// <summary>
        /// Rotates each post side by the yaw about the cell's vertical centre line and adds it to
        /// the mesh. Light is added for each side even in light-only mode.
        /// </summary>
        private void BuildColumn(Vector3 localPos, Vector3i worldPos, IMeshData mesh,
            StandingSignBlock block, bool onlyLight, float angle)
        {
            for (var i = 0; i < _columnVertices.Length; i++)
            {
                // The clone gives the light call its length of four when the loop is skipped. When
                // the loop runs, it overwrites every element.
                Vector3[] vertices = (Vector3[]) _columnVertices[i].Clone();
                var face = Faces[i];
                if (!onlyLight)
                {
                    for (var j = 0; j < _columnVertices[i].Length; j++)
                    {
                        vertices[j] = _columnVertices[i][j];
                        vertices[j] = Quaternion.Euler(0, angle, 0) * vertices[j];
                    }

                    var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
                    // Every post side uses the block's Bottom texture with metadata 0.
                    var uv = block.GetFace(face, CardinalDirections.Bottom, 0);

                    BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
                    BuildUtils.AddVertices(mesh.Vertices, vertices, localPos + _correction);
                    BuildUtils.AddFaceUV(uv, mesh.Uv);
                }

                var alphaCoord = worldPos + block.GetAlphaCoords(face);
                BuildFaceLight(face, alphaCoord, mesh, UnityEngine.Color.white, vertices.Length);
            }
        }

        /// <summary>
        /// Picks the board quad by the face's numeric value, turns it by the yaw about the origin
        /// and then shifts it into the cell. The texture is the North face with metadata 0.
        /// </summary>
        private void BuildFace(CubeFace face, Model.Map.Block.Block block, Vector3 position, IMeshData mesh, float angle)
        {
            var atlas = AtlasResources.GetAtlas(block);

            var indices = mesh.GetIndices(atlas);
            var uv = block.GetFace(face, CardinalDirections.North, 0);
            // Fixed at four because every board quad has four corners.
            Vector3[] vertices = new Vector3[4];
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i] = Quaternion.Euler(0, angle, 0) * Vertices[(int) face][i];
            }

            BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
            BuildUtils.AddVertices(mesh.Vertices, vertices, position + _correction);
            BuildUtils.AddFaceUV(uv, mesh.Uv);
        }
    }
}
