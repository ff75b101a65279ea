using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Model.Environment;
using Planet.Model.Map.Item.Data;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds the meshes of items in hand, on the ground and on the body. An item is its sprite
    /// from the item atlas pressed into a one-pixel-thick solid, a unit wide and tinted with its
    /// colour; a block item is the block's own mesh. Meshes are kept per item, metadata and
    /// colour until the texture pack changes.
    /// </summary>
    public class ItemMeshBuilder : IItemMeshBuilder
    {
        /// <summary>
        /// The sprite is one pixel thick, in the sprite's pixels.
        /// </summary>
        private const float Thickness = 1f;

        private readonly Dictionary<string, KeyValuePair<Mesh, UnityEngine.Material[]>> _cache =
            new Dictionary<string, KeyValuePair<Mesh, UnityEngine.Material[]>>();

        private readonly object _lock = new object();
        private readonly ITextureMeshCreator _textureMeshCreator;
        private IAtlasResources _atlasResources;

        public ItemMeshBuilder(ITextureMeshCreator textureMeshCreator)
        {
            _textureMeshCreator = textureMeshCreator;
        }

        public void InitMaterials(IAtlasResources atlasResources)
        {
            _atlasResources = atlasResources;
        }

        public Mesh Build(Item.Item item, short metaData, int? rgb = null, MeshRenderer renderer = null)
        {
            var color = item.ConvertColor(rgb);
            var key = string.Format("i{0}:{1}:{2}", item.Id, metaData, color);
            return GetOrBuild(key, renderer, () => BuildSprite(item, metaData, color),
                () => new[] {_atlasResources.TransparentAtlas.Material});
        }

        public Mesh BuildBlock(ItemBlock itemBlock, short metaData, MeshRenderer renderer = null)
        {
            var key = string.Format("b{0}:{1}", itemBlock.Id, metaData);
            return GetOrBuild(key, renderer, () => itemBlock.Block.BuildTool((byte) metaData),
                () => itemBlock.Block.GetMaterials());
        }

        public void ClearItemCache()
        {
            lock (_lock)
            {
                _cache.Clear();
            }
        }

        private IMeshData BuildSprite(Item.Item item, short metaData, int? rgb)
        {
            var atlas = _atlasResources.TransparentAtlas;
            var texture = atlas.Texture;
            var rect = item.GetFace(metaData, rgb);
            if (texture == null || rect.width <= 0f || rect.height <= 0f)
                return MeshData.Empty;

            var meshData = _textureMeshCreator.TextureToMeshData(texture, rect, Thickness, false, atlas);
            // The sprite comes out in pixels; it is scaled to a unit wide and centred on the
            // origin.
            var pixels = Mathf.Max(1f, Mathf.Max(rect.width * texture.width, rect.height * texture.height));
            var scale = 1f / pixels;
            Color32 tint = rgb.HasValue ? BlockColors.ExtractColor(rgb.Value) : (Color32) Color.white;
            for (var i = 0; i < meshData.Vertices.Count; i++)
            {
                meshData.Vertices[i] = meshData.Vertices[i] * scale - new Vector3(0.5f, 0f, 0.5f);
                meshData.Colors.Add(tint);
                meshData.Uv1.Add(Vector2.one);
            }

            return meshData;
        }

        /// <summary>
        /// The cached mesh for the key, or a new one built from build; the renderer, when given,
        /// gets the materials the mesh is drawn with.
        /// </summary>
        private Mesh GetOrBuild(string key, MeshRenderer renderer, System.Func<IMeshData> build,
            System.Func<UnityEngine.Material[]> materials)
        {
            KeyValuePair<Mesh, UnityEngine.Material[]> cached;
            lock (_lock)
            {
                if (!_cache.TryGetValue(key, out cached))
                    cached = new KeyValuePair<Mesh, UnityEngine.Material[]>(null, null);
            }

            if (cached.Key == null)
            {
                var mesh = new Mesh();
                var meshData = build();
                meshData.ToMesh(mesh);
                if (!ReferenceEquals(meshData, MeshData.Empty))
                    meshData.Dispose();
                cached = new KeyValuePair<Mesh, UnityEngine.Material[]>(mesh, materials());
                lock (_lock)
                {
                    _cache[key] = cached;
                }
            }

            if (renderer != null)
                renderer.sharedMaterials = cached.Value;
            return cached.Key;
        }
    }
}
