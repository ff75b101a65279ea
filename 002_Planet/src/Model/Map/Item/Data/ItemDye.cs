/*
 * Models the dye item, whose sixteen variants are told apart by the stack's damage value, used as
 * the key into ItemDyeInfos. Each DyeInfo starts with only a localization key and a texture name.
 * RegisterTexture fills in the atlas rectangle and UpdateLocalization fills in the display name,
 * so GetFace and GetName return default values until both have run. Use handles two interactions:
 * bone meal on a fertilizable block outside a spawn chunk, and any dye on a cauldron. Both hand
 * the item and the block to the blocks process service, and any other target returns false.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using ProtoBuf;
using UnityEngine;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    public class ItemDye : ItemRawMaterial
    {
        /// <summary>
        /// Excluded from protobuf serialization and rebuilt by the constructor, keyed by the
        /// DyeMetadata values 0 to 15.
        /// </summary>
        [ProtoIgnore]
        public Dictionary<Int32, DyeInfo> ItemDyeInfos;

        /// <summary>
        /// The table has sixteen entries, so the valid metadata runs from 0 to 15.
        /// </summary>
        public override Int32 SubItemsCount => ItemDyeInfos.Count;

        /// <summary>
        /// Block ids on which bone meal is passed to the blocks process service; they are matched
        /// against BlockData.Id of the clicked block.
        /// </summary>
        private static readonly HashSet<Byte> FertilizableBlocks = new HashSet<Byte>
        {
            (Byte)BlockTypes.CropsId,
            (Byte)BlockTypes.PotatoesId,
            (Byte)BlockTypes.CarrotsId,
            (Byte)BlockTypes.BeetrootId,
            (Byte)BlockTypes.MelonStemId,
            (Byte)BlockTypes.PumpkinStemId,
            (Byte)BlockTypes.Seedlings,
            (Byte)BlockTypes.GrassId,
            (Byte)BlockTypes.DoublePlantId,
            (Byte)BlockTypes.SugarCaneId,
            (Byte)BlockTypes.CocoaId,
            (Byte)BlockTypes.TallGrassId,
            (Byte)BlockTypes.BrownMushroomId,
            (Byte)BlockTypes.RedMushroomId,
            (Byte)BlockTypes.PoppyId,
            (Byte)BlockTypes.Yellowflower
        };

        public ItemDye(Int16 id) : base(id)
        {
            // Every DyeMetadata value gets exactly one entry here. A variant added to the enum
            // also needs an entry, or GetFace and GetName throw KeyNotFoundException for it.
            ItemDyeInfos = new Dictionary<Int32, DyeInfo>()
            {
                {(Int32)DyeMetadata.InkSac, new DyeInfo(LangResources.Items.InkSac, "inc_sac") },
                {(Int32)DyeMetadata.RoseRed, new DyeInfo(LangResources.Items.RoseRed, "rose_red") },
                {(Int32)DyeMetadata.CactusGreen, new DyeInfo(LangResources.Items.CactusGreen, "cactus_green") },
                {(Int32)DyeMetadata.CocoaBeans, new DyeInfo(LangResources.Items.CocoaBeans, "cocoa_beans") },
                {(Int32)DyeMetadata.LapisLazuli, new DyeInfo(LangResources.Items.LapisLazuli, "lapis_lazuli") },
                {(Int32)DyeMetadata.PurpleDye, new DyeInfo(LangResources.Items.PurpleDye, "purple_dye") },
                {(Int32)DyeMetadata.CyanDye, new DyeInfo(LangResources.Items.CyanDye, "cyan_dye") },
                {(Int32)DyeMetadata.LightGrayDye, new DyeInfo(LangResources.Items.LightGrayDye, "light_gray_dye") },
                {(Int32)DyeMetadata.GrayDye, new DyeInfo(LangResources.Items.GrayDye, "gray_dye") },
                {(Int32)DyeMetadata.PinkDye, new DyeInfo(LangResources.Items.PinkDye, "pink_dye") },
                {(Int32)DyeMetadata.LimeDye, new DyeInfo(LangResources.Items.LimeDye, "lime_dye") },
                {(Int32)DyeMetadata.DandelionYellow, new DyeInfo(LangResources.Items.DandelionYellow, "dandelion_yellow") },
                {(Int32)DyeMetadata.LightBlueDye, new DyeInfo(LangResources.Items.LightBlueDye, "light_blue_dye") },
                {(Int32)DyeMetadata.MagentaDye, new DyeInfo(LangResources.Items.MagentaDye, "magenta_dye") },
                {(Int32)DyeMetadata.OrangeDye, new DyeInfo(LangResources.Items.OrangeDye, "orange_dye") },
                {(Int32)DyeMetadata.BoneMeal, new DyeInfo(LangResources.Items.BoneMeal, "bone_meal") }
            };
        }

        public enum DyeMetadata
        {
            InkSac = 0,
            RoseRed = 1,
            CactusGreen = 2,
            CocoaBeans = 3,
            LapisLazuli = 4,
            PurpleDye = 5,
            CyanDye = 6,
            LightGrayDye = 7,
            GrayDye = 8,
            PinkDye = 9,
            LimeDye = 10,
            DandelionYellow = 11,
            LightBlueDye = 12,
            MagentaDye = 13,
            OrangeDye = 14,
            BoneMeal = 15
        }

        public override Rect GetFace(Int16 metadata = 0, Int32? rgb = null)
        {
            // Indexes the dictionary directly, so metadata with no entry throws instead of falling
            // back.
            return ItemDyeInfos[metadata].Texture;
        }

        public override String GetName(Int16 metadata = 0)
        {
            return ItemDyeInfos[metadata].Name;
        }

        public override Boolean IsValidMetadata(Int16 metaData)
        {
            // Compares against the entry count of 16, so 15 is the highest value accepted; for
            // example, 16 gives false.
            return metaData < SubItemsCount;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (DyeInfo info in ItemDyeInfos.Values)
            {
                // Each call replaces the stored rectangle with the atlas lookup for that variant's
                // texture name.
                info.Texture = atlasResources.GetBlockTextureRect(info.TextureName);
            }
        }

        public override void UpdateLocalization()
        {
            foreach (DyeInfo info in ItemDyeInfos.Values)
            {
                // Reads the name again from the Items sheet, so calling this after a language
                // change refreshes all sixteen names.
                info.Name = LangResources.Get(info.LocalizationKey, "Items");
            }
        }

        public override Boolean Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            // Both the block and its chunk come from the hit position, the block that was clicked,
            // not the adjacent position.
            BlockData hitBlockData = map.GetBlockData(hitPosition);
            // The chunk is needed for its spawn flag and for the per-chunklet cauldron records
            // read below.
            IChunk hitChunk = map.GetChunk(Chunk.ToChunkPosition(hitPosition));

            // Bone meal is the variant with damage 15. A hit inside a spawn chunk skips this
            // branch and falls through to the cauldron check.
            if (itemStack.ItemDamage == (Int16)DyeMetadata.BoneMeal &&
                FertilizableBlocks.Contains(hitBlockData.Id) &&
                !hitChunk.IsSpawnChunk)
            {
                // Tall grass whose low four data bits are 0 is reported as handled without
                // applying anything. For example, data 0x10 has a low nibble of 0 and is skipped.
                if (hitBlockData.Id == (Int32)BlockTypes.TallGrassId && ((hitBlockData.Data & 15) == 0))
                {
                    return true;
                }

                SLogger.Log(SLogger.LogComponents.Blocks, () => $"Using Bone Meal on block {hitBlockData.Id} ({hitBlockData.Data & 15})");
                // The stack is converted with ToPItem and the block with ToTDL before both go to
                // the service, together with the hit position.
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), hitBlockData.ToTDL());
                return true;
            }

            if (hitBlockData.Id == (Int32) BlockTypes.CauldronId)
            {
                // Y >> 4 picks the chunklet (Y 37 gives 2), and the local position selects its
                // cauldron record. The dye is applied only when that record's metadata is 0 and
                // the block's metadata is above 0.
                if (hitChunk.Chunklets[hitPosition.Y >> 4].CauldronsInfos[Chunklet.ToLocalPosition(hitPosition)].Metadata == 0 && hitBlockData.Metadata > 0)
                {
                    blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), hitBlockData.ToTDL());
                }

                // A cauldron hit returns true even when nothing was applied.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Per-variant record: LocalizationKey and TextureName are fixed at construction, while
        /// Name and Texture are filled in later by UpdateLocalization and RegisterTexture.
        /// </summary>
        public class DyeInfo
        {
            public String LocalizationKey { get; private set; }
            public String Name { get; set; }
            public Rect Texture { get; set; }
            public String TextureName { get; private set; }

            public DyeInfo(String localizationKey, String textureName)
            {
                LocalizationKey = localizationKey;
                TextureName = textureName;
            }
        }
    }
}
