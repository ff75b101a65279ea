/*
 * Potion item whose variants, names and texture names come from the Info table. By default that
 * table is shared through PotionHelper, and subclasses can override it along with the localization
 * sheet and the texture prefix. RegisterTexture builds a texture per key plus a fallback texture,
 * so GetFace needs it to have run first. GetName localizes on every call, so UpdateLocalization
 * has nothing to refresh. Use reacts only to a clicked cauldron.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using ProtoBuf;
using UnityEngine;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemPotion : Item
    {
        /// <summary>
        /// Keyed by metadata. SubItemsCount, IsValidMetadata, names and textures all read this
        /// table.
        /// </summary>
        protected virtual Dictionary<Int32, PotionInfo> Info => PotionHelper.ItemPotionInfos;

        public virtual String LocalizationSheetName => "Potions";

        public override Int32 SubItemsCount => Info.Count;

        public virtual String TextureAndNamePrefix => "potion_";

        // Texture of potion in world by id
        private readonly Dictionary<Int32, Rect> _potionTextures = new Dictionary<Int32, Rect>();

        /// <summary>
        /// GetFace returns this for any key that RegisterTexture did not add, which means every key
        /// before it has run.
        /// </summary>
        private Rect _missingTexture;

        public ItemPotion(short id) : base(id)
        {
            MaxStackSize = 1;
        }

        public override Rect GetFace(short metadata = 0, int? rgb = null)
        {
            if (!_potionTextures.ContainsKey(metadata))
            {
                return _missingTexture;
            }
            return _potionTextures[metadata];
        }

        public override String GetName(short metadata = 0)
        {
            // The key is checked against Info, and the name reads the same table,
            // which subclasses may override.
            if (!Info.ContainsKey(metadata))
            {
                return "unknown_item";
            }
            // The name is the localized PotionType with the Suffix appended as-is after
            // translation.
            return LangResources.Get(Info[metadata].PotionType, LocalizationSheetName) + Info[metadata].Suffix;
        }

        /// <summary>
        /// Get Potion Image
        /// </summary>
        /// <param name="metadata">Potion ID</param>
        public virtual String GetTextureName(short metadata)
        {
            if (!IsValidMetadata(metadata))
            {
                return "unknown_item";
            }
            // For example, with the default prefix and a PotionTexture of "abc", the result is
            // "potion_abc".
            return TextureAndNamePrefix + Info[metadata].PotionTexture;
        }

        public override Boolean IsValidMetadata(Int16 metaData)
        {
            return Info.ContainsKey(metaData);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (var pair in Info)
            {
                // Dictionary.Add throws on a key that is already present, so this must run only
                // once per instance.
                _potionTextures.Add(pair.Key, atlasResources.GetBlockTextureRect(TextureAndNamePrefix + pair.Value.PotionTexture));
            }

            _missingTexture = atlasResources.GetBlockTextureRect("unknown_item");
        }
        
        /// <summary>
        /// Left empty because GetName localizes on every call.
        /// </summary>
        public override void UpdateLocalization()
        {
            
        }

        public override Boolean Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData hitBlockData = map.GetBlockData(hitPosition);

            if (hitBlockData.Id == (Int32)BlockTypes.CauldronId)
            {
                // Any cauldron hit is handled whatever its state; any other block returns false.
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), hitBlockData.ToTDL());
                return true;
            }
            return false;
        }
    }
}
