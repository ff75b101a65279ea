using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds plants and the like as two crossing quads through the cell's diagonals, each one
    /// drawn from both sides. The quads span -0.5 to 0.5 around the cell centre.
    /// </summary>
    public class CrossBuilder : BlockBuilder
    {
        private const int QuadVertexCount = 4;

        private readonly Vector3 _center = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Each second quad lists the first one's vertices in reverse order, so it faces the
        /// opposite way. That gives 16 vertices in four quads.
        /// </summary>
        private readonly Vector3[] _crossVertices =
        {
            new Vector3(-0.5f, -0.5f, -0.5f),
            new Vector3(-0.5f, 0.5f, -0.5f),
            new Vector3(0.5f, 0.5f, 0.5f),
            new Vector3(0.5f, -0.5f, 0.5f),

            new Vector3(0.5f, -0.5f, 0.5f),
            new Vector3(0.5f, 0.5f, 0.5f),
            new Vector3(-0.5f, 0.5f, -0.5f),
            new Vector3(-0.5f, -0.5f, -0.5f),

            new Vector3(-0.5f, -0.5f, 0.5f),
            new Vector3(-0.5f, 0.5f, 0.5f),
            new Vector3(0.5f, 0.5f, -0.5f),
            new Vector3(0.5f, -0.5f, -0.5f),

            new Vector3(0.5f, -0.5f, -0.5f),
            new Vector3(0.5f, 0.5f, -0.5f),
            new Vector3(-0.5f, 0.5f, 0.5f),
            new Vector3(-0.5f, -0.5f, 0.5f)
        };

        public CrossBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
        }

        /// <summary>
        /// The four quads one after another, four vertices each.
        /// </summary>
        protected new Vector3[] Vertices => _crossVertices;

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            if (blockData.FacesMask == 0)
                return false;

            if (!onlyLight)
            {
                var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
                var uv = block.GetFace(CubeFace.Front, CardinalDirections.North, blockData.Metadata);
                for (var quad = 0; quad < Vertices.Length / QuadVertexCount; quad++)
                {
                    // The index base is taken from mesh.Vertices.Count before AddVertices appends
                    // anything, so indices must be added first. With a count of 100, the quads
                    // start at 100, 104, 108 and 112.
                    BuildUtils.AddFaceIndices(mesh.Vertices.Count + quad * QuadVertexCount, indices);
                    BuildUtils.AddFaceUV(uv, mesh.Uv);
                }
                // Adding _center moves the -0.5..0.5 quads into the cell. With localPos (3,0,5),
                // the corners span (3,0,5) to (4,1,6).
                AddVertices((Vector3) localPos + _center, mesh, blockData);
            }

            // The crossing quads are lit by their own cell.
            BuildFaceLight(CubeFace.Top, worldPos, mesh, BlockColors.ExtractColor(rgb), Vertices.Length);
            return true;
        }

        public override IMeshData BuildSimple(Block block, byte metaData = 0)
        {
            var mesh = MeshDataFactory.Create();
            var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
            var uv = block.GetFace(CubeFace.Front, CardinalDirections.North, metaData);
            for (var quad = 0; quad < Vertices.Length / QuadVertexCount; quad++)
            {
                BuildUtils.AddFaceIndices(mesh.Vertices.Count + quad * QuadVertexCount, indices);
                BuildUtils.AddFaceUV(uv, mesh.Uv);
            }
            // No offset is applied here, so this mesh stays centred on the origin and spans -0.5
            // to 0.5. Build, by contrast, places it in a cell.
            BuildUtils.AddVertices(mesh.Vertices, Vertices, Vector3.zero);
            return mesh;
        }

        /// <summary>
        /// Adds the quads' vertices around localPos, the centre of the cell.
        /// </summary>
        protected virtual void AddVertices(Vector3 localPos, IMeshData mesh, BlockData blockData)
        {
            BuildUtils.AddVertices(mesh.Vertices, Vertices, localPos);
        }
    }
}
