/*
 * Gives the stone block and its six named variants a texture and a localized name from a metadata
 * byte. RegisterTexture resolves the textures, and UpdateLocalization fills a name table shared by
 * every instance. Only metadata 0 draws the stone texture, while names are looked up for any
 * metadata below seven.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    /// <summary>
    /// Stone blocks have all the same characteristics, including a unified texture.
    /// </summary>
    public class StoneBlock : Block
    {
        /// <summary>
        /// Every stone variant uses the one stone texture; only metadata 0 is valid, so any other
        /// variant falls back to the missing-block texture but keeps its own name.
        /// </summary>
        private static readonly string[] StoneTypes =
            {
                LangResources.Blocks.StoneBlock, 
                LangResources.Blocks.Granite, 
                LangResources.Blocks.PolishedGranite, 
                LangResources.Blocks.Diorite, 
                LangResources.Blocks.PolishedDiorite,
                LangResources.Blocks.Andesite,
                LangResources.Blocks.PolishedAndesite
            };

        /// <summary>
        /// Filled in StoneTypes order by UpdateLocalization; its entries are null until that runs.
        /// </summary>
        private static readonly string[] StoneNames = new string[StoneTypes.Length];
        private static readonly string[] TexturesName = new string[] {"stone", "missing_block"};
        private const int MissingBlockTextureIndex = 1;
        public override int SubBlocksCount => StoneTypes.Length;
        private readonly Rect[] _textures = new Rect[2];

        public StoneBlock(byte id) : base(id, BlockMaterial.Stone)
        {
        }
        
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Metadata 0 returns the stone texture; every other value returns the missing_block
            // texture at index 1.
            return IsValidMetadata(metadata) ? _textures[metadata] : _textures[MissingBlockTextureIndex];
        }
        
        public override string GetName(byte metadata = 0)
        {
            // Metadata 0 to 6 returns the localized name of that variant; 7 or more returns the
            // plain texture name string at index 1, not a localized name.
            return metadata < StoneNames.Length ? StoneNames[metadata] : TexturesName[MissingBlockTextureIndex];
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
            for (var i = 0; i < StoneTypes.Length; i++)
                StoneNames[i] = LangResources.Get(StoneTypes[i], "Blocks");
        }
    }
}
