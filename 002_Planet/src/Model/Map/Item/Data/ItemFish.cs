/*
 * Models the fish item, with four variants keyed by metadata 0 to 3 in ItemFishInfos. For keys
 * missing from the table, GetFace and GetName fall back to DefaultFishMetadata. Subclasses can
 * change that fallback through the virtual property and replace the protected table.
 * RegisterTexture and UpdateLocalization fill in textures and names, and both must run before the
 * getters return usable values. Only pufferfish counts as an ingredient.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using ProtoBuf;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemFish : Item
    {
        /// <summary>
        /// Protected so that subclasses can change the variants; its count drives SubItemsCount and
        /// IsValidMetadata.
        /// </summary>
        protected Dictionary<Int32, FishInfo> ItemFishInfos;

        /// <summary>
        /// Key used when a metadata value has no entry. It must exist in ItemFishInfos, or the
        /// fallback lookup itself throws.
        /// </summary>
        protected virtual Int32 DefaultFishMetadata => (Int32)FishMetadata.Pufferfish;

        public override Int32 SubItemsCount => ItemFishInfos.Count;

        public ItemFish(short id) : base(id)
        {
            ItemFishInfos = new Dictionary<int, FishInfo>
            {
                {(Int32)FishMetadata.RawFish, new FishInfo(LangResources.Items.RawFish, "fish") },
                {(Int32)FishMetadata.RawSalmon, new FishInfo(LangResources.Items.RawSalmon, "salmon") },
                {(Int32)FishMetadata.Clownfish, new FishInfo(LangResources.Items.Clownfish, "clownfish") },
                {(Int32)FishMetadata.Pufferfish, new FishInfo(LangResources.Items.Pufferfish, "pufferfish") }
            };
        }

        public override Rect GetFace(short metadata = 0, int? rgb = null)
        {
            // For example, metadata 7 has no entry, so the pufferfish texture under key 3 is
            // returned.
            if (!ItemFishInfos.ContainsKey(metadata))
            {
                return ItemFishInfos[DefaultFishMetadata].Texture;
            }
            return ItemFishInfos[metadata].Texture;
        }

        public override string GetName(short metadata = 0)
        {
            if (!ItemFishInfos.ContainsKey(metadata))
            {
                return ItemFishInfos[DefaultFishMetadata].Name;
            }
            return ItemFishInfos[metadata].Name;
        }

        public override bool IsIngredient(Int32 metadata)
        {
            // Only metadata 3 returns true.
            return metadata == (Int32)FishMetadata.Pufferfish;
        }

        public override bool IsValidMetadata(short metaData)
        {
            // With four entries, values 0 to 3 pass and 4 fails.
            return metaData < SubItemsCount;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (FishInfo info in ItemFishInfos.Values)
            {
                info.Texture = atlasResources.GetBlockTextureRect(info.TextureName);
            }
        }

        public override void UpdateLocalization()
        {
            foreach (FishInfo info in ItemFishInfos.Values)
            {
                info.Name = LangResources.Get(info.LocalizationKey, "Items");
            }
        }

        public enum FishMetadata
        {
            RawFish = 0,
            RawSalmon = 1,
            Clownfish = 2,
            Pufferfish = 3
        }

        protected class FishInfo
        {
            public String LocalizationKey { get; private set; }
            public String Name { get; set; }
            public Rect Texture { get; set; }
            public String TextureName { get; private set; }

            public FishInfo(String localizationKey, String textureName)
            {
                LocalizationKey = localizationKey;
                TextureName = textureName;
            }
        }
    }
}
