/*
 * Splash potion item. It reuses PotionHelper's shared potion table for its variants and builds one
 * atlas rectangle per table key, using a "splash_" texture prefix. When used on one specific block
 * id, it passes the item and the block to the block-processing service.
 */
using System.Collections.Generic;
using UnityEngine;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    public class ItemSplash : ItemPotion
    {
        /// <summary>
        /// Keyed by the same integers as the shared potion table and filled by RegisterTexture.
        /// </summary>
        private readonly Dictionary<int, Rect> _splashTextures = new Dictionary<int, Rect>();

        private Rect _missingTexture;

        #region Constructor

        public ItemSplash(short id) : base(id)
        {
        }

        #endregion

        protected override Dictionary<int, PotionInfo> Info
        {
            // Returns the shared static table, so any change to it affects every item that reads
            // it.
            get { return PotionHelper.ItemPotionInfos; }
        }

        public override string LocalizationSheetName
        {
            get { return "Splashes"; }
        }

        public override string TextureAndNamePrefix
        {
            get { return "splash_"; }
        }

        public override Rect GetFace(short metadata = 0, int? rgb = null)
        {
            // Metadata converts implicitly to the int key. Keys that were never registered fall
            // back to the "unknown_item" rectangle.
            return _splashTextures.ContainsKey(metadata) ? _splashTextures[metadata] : _missingTexture;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (var metadata in Info)
            {
                // The texture name is the prefix plus the entry's texture, so the Regeneration
                // entry gives "splash_regeneration". Several entries share "water" and therefore
                // map to the same rectangle. Add throws on repeated registration.
                _splashTextures.Add(metadata.Key,
                    atlasResources.GetBlockTextureRect(TextureAndNamePrefix + metadata.Value.PotionTexture));
            }

            _missingTexture = atlasResources.GetBlockTextureRect("unknown_item");
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController,
            IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData blockData = map.GetBlockData(hitPosition);

            // Only this block id triggers ApplyItemToBlock. The method returns true whether or not
            // it matched.
            if (blockData.Id == 118)
            {
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), blockData.ToTDL());
                return true;
            }

            return true;
        }
    }
}
