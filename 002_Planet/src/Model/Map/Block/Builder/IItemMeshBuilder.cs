/*
 * Turns items and item blocks into Unity meshes. Materials are set up from atlas resources passed
 * to InitMaterials, and an item cache can be cleared on demand.
 */
using Planet.Model.Atlas;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    public interface IItemMeshBuilder
    {
        void InitMaterials(IAtlasResources atlasResources);
        Mesh Build(Item.Item item, short metaData, int? rgb = null, MeshRenderer renderer = null);
        Mesh BuildBlock(ItemBlock itemBlock, short metaData, MeshRenderer renderer = null);
        void ClearItemCache();
    }
}
