/*
 * Serves two coal variants by metadata from a table of localization keys and texture names.
 * RegisterTexture fills each entry's texture and UpdateLocalization fills its name; until then,
 * GetFace and GetName return default rectangles and null. Metadata missing from the table falls
 * back to the DefaultDyeMetadata entry.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemCoal : ItemRawMaterial
    {
        /// <summary>
        /// Pairs the fixed lookup keys with the resolved name and atlas rectangle, which are set
        /// later.
        /// </summary>
        public class CoalInfo
        {
            public string LocalizationKey { get; private set; }

            public string Name { get; set; }

            public Rect Texture { get; set; }

            public string TextureName { get; private set; }

            public CoalInfo(string localizationKey, string textureName)
            {
                LocalizationKey = localizationKey;
                TextureName = textureName;
            }
        }

        /// <summary>
        /// Stays 0 unless assigned, so unknown metadata such as 5 resolves to entry 0.
        /// </summary>
        public int DefaultDyeMetadata;

        /// <summary>
        /// This field is public and can be replaced, and the fallback requires it to contain
        /// DefaultDyeMetadata.
        /// </summary>
        public Dictionary<int, CoalInfo> ItemCoalInfos;

        public ItemCoal(short id) : base(id)
        {
            ItemCoalInfos = new Dictionary<int, CoalInfo>
            {
                { 0, new CoalInfo(LangResources.Items.Coal, "coal") },
                { 1, new CoalInfo(LangResources.Items.Charcoal, "unknown_item") }
            };
        }

        public override Rect GetFace(short metadata = 0, int? rgb = default) =>
           !ItemCoalInfos.ContainsKey(metadata)
               ? ItemCoalInfos[DefaultDyeMetadata].Texture
               : ItemCoalInfos[metadata].Texture;

        public override string GetName(short metadata = 0) =>
            !ItemCoalInfos.ContainsKey(metadata)
                ? ItemCoalInfos[DefaultDyeMetadata].Name
                : ItemCoalInfos[metadata].Name;

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (var coalInfo in ItemCoalInfos.Values)
            {
                coalInfo.Texture = atlasResources.GetBlockTextureRect(coalInfo.TextureName);
            }
        }

        public override void UpdateLocalization()
        {
            foreach (var coalInfo in ItemCoalInfos.Values)
            {
                coalInfo.Name = LangResources.Get(coalInfo.LocalizationKey, "Items");
            }
        }
    }
}
