/*
 * Describes arrow items whose metadata selects a potion variant from a table, with 0 as the plain
 * arrow. Info, the localization sheet and the texture/name prefix are virtual, so a subclass can
 * reuse the same lookups with another table. RegisterTexture must run before GetFace, because it
 * fills the metadata-to-rectangle map and the fallback texture. Using the item on block 118
 * forwards it to the block process service when the chunklet exists and both the cauldron entry
 * and the block have metadata above 0.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemArrow : ItemTool
    {
        public override Vector3 DroppableItemCorrectionRotate => new Vector3(-60, -30, -90);
        public override Vector3 DroppableItemScale => new Vector3(0.4f, 0.4f, 0.4f);
        public override Vector3 HandViewItemCorrectionPosition => new Vector3(0, 0.5f, 0);
        public override Vector3 HandViewItemCorrectionRotate => new Vector3(0, 20, 30);

        protected virtual Dictionary<int, PotionInfo> Info => PotionHelper.ItemPotionInfos;

        public virtual string LocalizationSheetName => "Items";

        /// <summary>
        /// There is one sub-item per table entry.
        /// </summary>
        public override int SubItemsCount => Info.Count;

        public virtual string TextureAndNamePrefix => "arrow_";

        private readonly Dictionary<int, Rect> _arrowTextures = new Dictionary<int, Rect>();

        /// <summary>
        /// Potion textures listed here get no arrow texture, so their metadata falls back to the
        /// missing texture in GetFace.
        /// </summary>
        private readonly List<string> _dontHaveEffect = new List<string> { "water" };

        private Rect _missingTexture;

        public ItemArrow(short id, ToolMaterial toolMaterial) : base(id, 1, toolMaterial) => MaxStackSize = 64;

        public override Rect GetFace(short metadata = 0, int? rgb = null)
        {
            return _arrowTextures.ContainsKey(metadata) ? _arrowTextures[metadata] : _missingTexture;
        }

        public override string GetName(short metadata = 0)
        {
            if (metadata == 0)
                return Enums.LangResources.Get("ARROW", LocalizationSheetName);
            if (!Info.ContainsKey(metadata))
                return "unknown_item";

            // Builds the key from the uppercased prefix and the potion type: for example, "arrow_"
            // becomes "ARROW_" followed by the type. The entry's suffix is then appended without
            // translation.
            return Enums.LangResources.Get(TextureAndNamePrefix.ToUpper() + PotionHelper.ItemPotionInfos[metadata].PotionType,
                    LocalizationSheetName)
                + PotionHelper.ItemPotionInfos[metadata].Suffix;
        }

        public virtual string GetTextureName(short metadata)
        {
            if (!IsValidMetadata(metadata))
                return "unknown_item";
            return string.Concat(TextureAndNamePrefix, Info[metadata].PotionTexture);
        }

        /// <summary>
        /// Arrows react neither to hitting an entity nor to breaking a block through these hooks,
        /// and both return false.
        /// </summary>
        public override bool HitEntity(ItemStack itemStack) => false;

        /// <summary>
        /// Validity depends only on the table, so metadata 0 counts as valid here only when the
        /// table contains it.
        /// </summary>
        public override bool IsValidMetadata(short metaData) => Info.ContainsKey(metaData);

        public override bool OnBlockDestroyed(IMap map, ItemStack itemStack, byte id) => false;

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (var info in Info)
            {
                if(!_dontHaveEffect.Contains(info.Value.PotionTexture))
                    _arrowTextures.Add(info.Key, atlasResources.GetBlockTextureRect(TextureAndNamePrefix + info.Value.PotionTexture));
            }

            // Key 0 is added after the loop and holds the plain arrow texture.
            _arrowTextures.Add(0, atlasResources.GetBlockTextureRect(TextureAndNamePrefix + "arrow"));

            _missingTexture = atlasResources.GetBlockTextureRect("unknown_item");
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            var block = map.GetBlockData(hitPosition);
            var chunk = map.GetChunk(Chunk.ToChunkPosition(hitPosition));

            if (block.Id == 118)
            {
                var chunklet = chunk.Chunklets[hitPosition.Y >> 4];
                if(chunklet != null && chunklet.CauldronsInfos[Chunklet.ToLocalPosition(hitPosition)].Metadata > 0 && block.Metadata > 0)
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), block.ToTDL());
                // Any block 118 returns true, whether or not the item was applied.
                return true;
            }

            return false;
        }
    }
}
