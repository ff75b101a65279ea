using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a block as a unit cube: each face named in the block data's face mask becomes one
    /// quad with the block's texture for that face and the light of the cell in front of it.
    /// Shaped blocks derive from it and replace the quads or the whole build.
    /// </summary>
    public class BlockBuilder : IBlockBuilder
    {
        /// <summary>
        /// How far faces that would lie on top of a neighbour's face are pulled back.
        /// </summary>
        public const float ZFightingOffset = 0.001f;

        /// <summary>
        /// The faces in the order of their bits in a face mask and of the Vertices arrays.
        /// </summary>
        protected static readonly CubeFace[] Faces =
        {
            CubeFace.Front, CubeFace.Back, CubeFace.Right, CubeFace.Left, CubeFace.Top, CubeFace.Bottom
        };

        private const float MaxLight = 15f;

        private readonly Vector3[][] _cubeVertices = Bounds2Vertices(Vector3.one);

        protected readonly IAtlasResources AtlasResources;
        protected readonly ILightCalculationService LightCalcService;
        protected readonly IMeshDataFactory MeshDataFactory;
        protected readonly IOptions Options;
        protected IMap Map;

        public BlockBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
        {
            AtlasResources = atlasResources;
            LightCalcService = lightCalcService;
            MeshDataFactory = meshDataFactory;
            Options = options;
        }

        /// <summary>
        /// The quads of each face, in the order of Faces; the plain cube spans 0 to 1.
        /// </summary>
        public virtual Vector3[][] Vertices => _cubeVertices;

        public Vector3[][] DefaultVerticesWithZFightingOffset
        {
            get
            {
                var vertices = Bounds2Vertices(Vector3.one * (1f - 2f * ZFightingOffset));
                var shift = Vector3.one * ZFightingOffset;
                foreach (var face in vertices)
                {
                    for (var i = 0; i < face.Length; i++)
                    {
                        face[i] += shift;
                    }
                }
                return vertices;
            }
        }

        float IBlockBuilder.ZFightingOffset => ZFightingOffset;

        public virtual bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            var faceMask = blockData.FacesMask;
            if (faceMask == 0)
                return false;
            // Only the "neighbour not loaded" bit: nothing to draw yet, but the block is handled.
            if (faceMask == Block.Full)
                return true;

            var lightColor = BlockColors.ExtractColor(rgb);
            Dictionary<Vector3i, Vector2> checkedFluids = null;
            if (Options.FancyGraphics)
                checkedFluids = new Dictionary<Vector3i, Vector2>();

            for (var i = 0; i < Faces.Length; i++)
            {
                if ((faceMask & 1 << i) == 0)
                    continue;
                var face = Faces[i];
                if (!onlyLight)
                    BuildFace(face, block, localPos, mesh, block.Vertices[i], blockData.Metadata);
                BuildFaceLight(block, face, worldPos, mesh, block.Vertices[i].Length, checkedFluids, onlyLight, lightColor);
            }
            return true;
        }

        /// <summary>
        /// The text of a sign is drawn by the sign builders; any other block builds as usual.
        /// </summary>
        public virtual bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, ITextMeshGameObject textMesh)
        {
            return Build(localPos, worldPos, mesh, onlyLight, blockData, block);
        }

        /// <summary>
        /// All faces of the block, fully lit, around the origin; faces without a texture are left
        /// out.
        /// </summary>
        public virtual IMeshData BuildSimple(Block block, byte metaData = 0)
        {
            var mesh = MeshDataFactory.Create();
            for (var i = 0; i < Faces.Length; i++)
            {
                var face = Faces[i];
                if (block.GetFace(face, CardinalDirections.North, metaData).Equals(Rect.zero))
                    continue;
                var vertices = block.Vertices != null ? block.Vertices[i] : Vertices[i];
                BuildFace(face, block, Vector3.zero, mesh, vertices, metaData);
            }
            return mesh;
        }

        public virtual UnityEngine.Material[] GetMaterials(Block block)
        {
            return new[] {AtlasResources.GetAtlas(block).Material};
        }

        public void SetMap(IMap map)
        {
            Map = map;
        }

        /// <summary>
        /// The six quads of a box from the origin to size, in the order of Faces.
        /// </summary>
        public static Vector3[][] Bounds2Vertices(Vector3 size)
        {
            float x = size.x, y = size.y, z = size.z;
            return new[]
            {
                new[] {new Vector3(0, 0, z), new Vector3(0, y, z), new Vector3(x, y, z), new Vector3(x, 0, z)},
                new[] {new Vector3(x, 0, 0), new Vector3(x, y, 0), new Vector3(0, y, 0), new Vector3(0, 0, 0)},
                new[] {new Vector3(x, 0, z), new Vector3(x, y, z), new Vector3(x, y, 0), new Vector3(x, 0, 0)},
                new[] {new Vector3(0, 0, 0), new Vector3(0, y, 0), new Vector3(0, y, z), new Vector3(0, 0, z)},
                new[] {new Vector3(x, y, 0), new Vector3(x, y, z), new Vector3(0, y, z), new Vector3(0, y, 0)},
                new[] {new Vector3(0, 0, 0), new Vector3(0, 0, z), new Vector3(x, 0, z), new Vector3(x, 0, 0)}
            };
        }

        Vector3[][] IBlockBuilder.Bounds2Vertices(Vector3 size)
        {
            return Bounds2Vertices(size);
        }

        /// <summary>
        /// Adds the quad of one face at position, textured with the block's face for the metadata.
        /// </summary>
        protected void BuildFace(CubeFace face, Block block, Vector3 position, IMeshData mesh, Vector3[] vertices,
            byte metadata = 0)
        {
            var indices = mesh.GetIndices(AtlasResources.GetAtlas(block));
            BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
            BuildUtils.AddVertices(mesh.Vertices, vertices, position);
            BuildUtils.AddFaceUV(block.GetFace(face, CardinalDirections.North, metadata), mesh.Uv);
        }

        /// <summary>
        /// Adds light and tint for vertexCount vertices lit by the cell at lightPosition.
        /// </summary>
        protected void BuildFaceLight(CubeFace face, Vector3i lightPosition, IMeshData mesh, Color color,
            int vertexCount = 4)
        {
            AddLight(mesh, GetLight(lightPosition), color, vertexCount);
        }

        /// <summary>
        /// Adds light and tint for one face of the block at worldPos, lit by the cell the face
        /// looks into. Light read for a cell is remembered in checkedFluids when one is given.
        /// </summary>
        protected void BuildFaceLight(Block block, CubeFace face, Vector3i worldPos, IMeshData mesh, int vertexCount,
            Dictionary<Vector3i, Vector2> checkedFluids, bool onlyLight, Color color)
        {
            var lightPosition = worldPos + block.GetAlphaCoords(face);
            Vector2 light;
            if (checkedFluids == null || !checkedFluids.TryGetValue(lightPosition, out light))
            {
                light = GetLight(lightPosition);
                if (checkedFluids != null)
                    checkedFluids[lightPosition] = light;
            }
            AddLight(mesh, light, color, vertexCount);
        }

        private static void AddLight(IMeshData mesh, Vector2 light, Color color, int vertexCount)
        {
            Color32 tint = color;
            for (var i = 0; i < vertexCount; i++)
            {
                mesh.Uv1.Add(light);
                mesh.Colors.Add(tint);
            }
        }

        /// <summary>
        /// Block light and sky light of the cell, each from 0 to 1; full light without a map.
        /// </summary>
        private Vector2 GetLight(Vector3i position)
        {
            if (Map == null)
                return Vector2.one;
            var blockLight = Map.GetSavedLight(LightType.Block, position.X, position.Y, position.Z);
            var skyLight = Map.GetSavedLight(LightType.Sky, position.X, position.Y, position.Z);
            return new Vector2(blockLight / MaxLight, skyLight / MaxLight);
        }
    }
}
