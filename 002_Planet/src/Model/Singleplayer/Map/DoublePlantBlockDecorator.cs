/*
 * Sets the drops of a two-part plant from its metadata and, when it is harvested, from the item
 * used.
 */
using Planet.Tools.Map;
using System.Collections.Generic;

namespace Planet.Model.Singleplayer.Map
{
    public class DoublePlantBlockDecorator : BlockDecorator
    {
        public override List<protocol.pItemStack> GetDropBlocks(byte blockMetadata = 0)
        {
            // Metadata 0 drops one item of type 175 with metadata 0; every other metadata falls
            // back to the base drops for metadata 0.
            if (blockMetadata == 0)
            {
                return new List<protocol.pItemStack>
                {
                    EventServiceFactory.CreatePItemStack(175, 0, 1)
                };
            }

            return base.GetDropBlocks(0);
        }

        public override List<protocol.pItemStack> HarvestBlock(Vector3i position, byte blockMetadata, int itemId)
        {
            //Upper double plant
            if ((blockMetadata & 8) != 0)
            {
                return new List<protocol.pItemStack>();
            }
            // With item 359, metadata 2 and 3 give two items of type 31 with metadata 1 and 2
            // respectively; any other lower half gives one type 175 item that keeps its metadata.
            if (itemId == 359)
            {
                if (blockMetadata == 3 || blockMetadata == 2)
                {
                    return new List<protocol.pItemStack>()
                    {
                        new protocol.pItemStack()
                        {
                            item = new protocol.pItem() { type = 31, metadata = (blockMetadata == 3) ? 2 : 1},
                            size = 2
                        }
                    };
                }
                return new List<protocol.pItemStack>()
                {
                    new protocol.pItemStack()
                    {
                        item = new protocol.pItem() { type = 175, metadata = blockMetadata},
                        size = 1
                    }
                };
            }

            return base.HarvestBlock(position, blockMetadata, itemId);
        }
    }
}
