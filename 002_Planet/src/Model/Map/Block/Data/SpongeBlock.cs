/*
 * Gives the sponge block its texture and localized name from a metadata byte. RegisterTexture
 * fills the two atlas rectangles and UpdateLocalization fills the shared name table, and both must
 * run before GetFace or GetName return real data. Only metadata 0 counts as valid, so any other
 * value is routed to index 1 of both tables.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class SpongeBlock : Block
    {
        private static readonly string[] SpongeTypes = new string[] {LangResources.Blocks.Sponge, LangResources.Blocks.WetSponge};

        /// <summary>
        /// Sized to match SpongeTypes and shared by every instance; its entries stay null until
        /// UpdateLocalization runs.
        /// </summary>
        private static readonly string[] SpongeNames = new string[SpongeTypes.Length];

        private static readonly string[] TexturesName = new string[] {"sponge", "missing_block"};
        
        private const int MissingBlockTextureIndex = 1;

        public override int SubBlocksCount => SpongeTypes.Length;

        /// <summary>
        /// Index 0 holds the sponge texture and index 1 the missing_block texture, in TexturesName
        /// order.
        /// </summary>
        private readonly Rect[] _textures = new Rect[2];

        public SpongeBlock(byte id) : base(id, BlockMaterial.Sponge)
        {
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            return IsValidMetadata(metadata) ? _textures[metadata] : _textures[MissingBlockTextureIndex];
        }

        public override string GetName(byte metadata = 0)
        {
            return IsValidMetadata(metadata) ? SpongeNames[metadata] : SpongeNames[MissingBlockTextureIndex];
        }

        public override bool IsValidMetadata(short metadata)
        {
            return metadata == 0;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < TexturesName.Length; i++)
                _textures[i] = atlasResources.GetBlockTextureRect(TexturesName[i]);
        }

        public override void UpdateLocalization()
        {
            for (var i = 0; i < SpongeTypes.Length; i++)
                SpongeNames[i] = LangResources.Get(SpongeTypes[i], "Blocks");
        }
    }
}
