using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Skin;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds the player's bare arm seen in first person: a 4 × 12 × 4 pixel box (a quarter by
    /// three quarters of a block) covered with the right-arm part of the player's skin, which the
    /// hand atlas holds. UpdateSkin puts the current skin into the hand atlas.
    /// </summary>
    public class HandBuilder : IHandBuilder
    {
        private const float PixelSize = 1f / 16;

        /// <summary>
        /// The right arm's faces on a skin 64 pixels wide, as pixel rects (x, y from the top,
        /// width, height), in the order of BlockBuilder.Bounds2Vertices: front, back, right,
        /// left, top, bottom.
        /// </summary>
        private static readonly int[][] ArmFaces =
        {
            new[] {44, 20, 4, 12},
            new[] {52, 20, 4, 12},
            new[] {40, 20, 4, 12},
            new[] {48, 20, 4, 12},
            new[] {44, 16, 4, 4},
            new[] {48, 16, 4, 4}
        };

        private readonly IAtlasResources _atlasResources;
        private readonly IMeshDataFactory _meshDataFactory;
        private readonly IOptions _options;
        private readonly ISkinService _skinService;

        public HandBuilder(IAtlasResources atlasResources, ISkinService skinService, IOptions options,
            IMeshDataFactory meshDataFactory)
        {
            _atlasResources = atlasResources;
            _skinService = skinService;
            _options = options;
            _meshDataFactory = meshDataFactory;
        }

        public IMeshData BuildTool()
        {
            var mesh = _meshDataFactory.Create(ArmFaces.Length * 4);
            var atlas = _atlasResources.HandAtlas;
            var texture = atlas.Texture;
            float width = texture != null && texture.width > 0 ? texture.width : 64;
            float height = texture != null && texture.height > 0 ? texture.height : 32;

            var size = new Vector3(4, 12, 4) * PixelSize;
            // The arm stands centred on the origin.
            var offset = -size * 0.5f;
            var faces = BlockBuilder.Bounds2Vertices(size);
            var indices = mesh.GetIndices(atlas);
            for (var i = 0; i < faces.Length; i++)
            {
                BuildUtils.AddFaceIndices(mesh.Vertices.Count, indices);
                BuildUtils.AddVertices(mesh.Vertices, faces[i], offset);
                var face = ArmFaces[i];
                // Skin pixels count from the top, texture coordinates from the bottom.
                var uv = new Rect(face[0] / width, 1f - (face[1] + face[3]) / height, face[2] / width, face[3] / height);
                BuildUtils.AddFaceUV(uv, mesh.Uv);
                for (var j = 0; j < faces[i].Length; j++)
                {
                    mesh.Uv1.Add(Vector2.one);
                    mesh.Colors.Add(new Color32(255, 255, 255, 255));
                }
            }

            return mesh;
        }

        public void UpdateSkin()
        {
            var skin = _skinService.GetSkinTextureBySkinProductId(_options.Skin) as Texture2D;
            if (skin != null)
            {
                _atlasResources.HandAtlas.Texture = skin;
            }
        }
    }
}
