/*
 * Drops with damage value 0 for every metadata, and when harvested with item 359 yields one item
 * of type 31 carrying the block's metadata; any other item uses base harvesting.
 */
using Planet.Tools.Map;
using System.Collections.Generic;

namespace Planet.Model.Singleplayer.Map
{
    public class GrassBlockDecorator : BlockDecorator
    {
        public override byte DamageDropped(byte blockMetaData)
        {
            return 0;
        }

        public override List<protocol.pItemStack> HarvestBlock(Vector3i position, byte blockMetadata, int itemId)
        {
            if (itemId == 359)
            {
                return new List<protocol.pItemStack>()
                {
                    new protocol.pItemStack()
                    {
                        item = new protocol.pItem() { type = 31, metadata = blockMetadata},
                        size = 1
                    }
                };
            }
            return base.HarvestBlock(position, blockMetadata, itemId);
        }
    }
}
