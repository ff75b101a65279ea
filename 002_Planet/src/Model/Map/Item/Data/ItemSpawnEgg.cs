/*
 * Models spawn eggs whose metadata selects a mob type from a fixed set of 20 values, cast to
 * pMapEntityType. The same metadata drives the localized name, the texture name and the atlas
 * rectangle. Any value outside the set falls back to the unknown name and the "egg" texture.
 * RegisterTexture must run before GetFace can return real rectangles, because it fills the
 * per-type texture table.
 */
using System.Collections.Generic;
using UnityEngine;
using Planet.Enums;
using Planet.Model.Atlas;
using protocol;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Spawn create item for certain custom mob type.
    /// </summary>
    public class ItemSpawnEgg : Item
    {
        private const string MissingTexture = "egg";
        private const string TextureSuffix = "_spawn_egg";

        /// <summary>
        /// Type of items
        /// </summary>
        private static readonly HashSet<short> EggTypes = new HashSet<short>
        {
            2,
            3,
            4,
            5,
            6,
            8,
            9,
            11,
            12,
            14,
            19,
            20,
            21,
            22,
            23,
            24,
            30,
            31,
            32,
            33
        };

        /// <summary>
        /// Fallback rectangle, set by RegisterTexture; until then it holds the default Rect value.
        /// </summary>
        private Rect _missingTexture;

        #region Constructor

        public ItemSpawnEgg(short id) : base(id)
        {
            MaxStackSize = 64;
        }

        #endregion

        /// <summary>
        /// Maps each valid metadata value to its atlas rectangle. It is filled once by
        /// RegisterTexture.
        /// </summary>
        private readonly Dictionary<short, Rect> _eggTextures = new Dictionary<short, Rect>();

        /// <summary>
        /// Get count of subitems(with different texture etc).
        /// </summary>
        public override int SubItemsCount
        {
            // Equals the number of valid egg types, 20.
            get { return EggTypes.Count; }
        }

        public override Rect GetFace(short metadata = 0, int? rgb = null)
        {
            // Unknown metadata, and any metadata looked up before textures are registered, gets
            // the fallback rectangle. The rgb argument is not used.
            return _eggTextures.ContainsKey(metadata) ? _eggTextures[metadata] : _missingTexture;
        }

        public override string GetName(short metadata = 0)
        {
            if (!IsValidMetadata(metadata))
                return LangResources.Mobs.Unknown;

            // The mob type's enum name is the lookup key in the mobs sheet. The result is inserted
            // into the spawn egg format string.
            string mobName = LangResources.Get(((pMapEntityType)metadata).ToString(), LangResources.SheetMobs);
            return string.Format(LangResources.Get(LangResources.Items.SpawnEgg, LangResources.Items.FileName), mobName);
        }

        public string GetTextureName(short metadata)
        {
            if (!IsValidMetadata(metadata))
                return MissingTexture;

            // The enum member's name is lowercased and given the suffix, so a member named Abc
            // maps to "abc_spawn_egg".
            return ((pMapEntityType)metadata).ToString().ToLower() + TextureSuffix;
        }

        public override bool IsValidMetadata(short metaData)
        {
            return EggTypes.Contains(metaData);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            foreach (short metadata in EggTypes)
            {
                // Dictionary.Add throws on an existing key, so a second RegisterTexture call on
                // the same instance throws.
                _eggTextures.Add(metadata, atlasResources.GetBlockTextureRect(GetTextureName(metadata)));
            }
            _missingTexture = atlasResources.GetBlockTextureRect(MissingTexture);
        }

        /// <summary>
        /// Has an empty body and does not call the base method.
        /// </summary>
        public override void UpdateLocalization()
        {
        }
    }
}
