/*
 * Item with 432 durability that stacks to one and shows a separate broken texture once worn out.
 * RegisterTexture must run before GetFace, because it loads both the base texture and the one
 * named TextureName plus "_broken".
 */
using Planet.Model.Atlas;
using ProtoBuf;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemElytra : Item
    {
        private Rect _texture;
        private Rect _brokenTexture;

        public ItemElytra(short id) : base(id)
        {
            MaxStackSize = 1;
            MaxDurability = 432;
        }

        public override Rect GetFace(short metadata = 0, int? rgb = null)
        {
            // Here the metadata carries the damage. From 431 (MaxDurability - 1) upward the broken
            // texture is shown, while 430 still uses the normal one.
            if (metadata >= MaxDurability - 1)
            {
                return _brokenTexture;
            }

            return base.GetFace(metadata, rgb);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            base.RegisterTexture(atlasResources);
            _brokenTexture = atlasResources.GetBlockTextureRect(TextureName + "_broken");
        }
    }
}
