/*
 * Picks leaf drops from the metadata. Values 3, 7, 11 and 15 use the second drop entry and the
 * rest use the first. Values 0, 4, 8 and 12 also add the third entry when its id is 260.
 */
using Planet.Tools.Map;
using System.Collections.Generic;

namespace Planet.Model.Singleplayer.Map
{
    public class LeavesBlockDecorator : BlockDecorator
    {
        public override List<protocol.pItemStack> GetDropBlocks(byte blockMetadata = 0)
        {
            var result = new List<protocol.pItemStack>();
            // Every value IsJungle accepts has its low two bits equal to 3; for example metadata 7
            // picks DropsData[1], while metadata 5 picks DropsData[0].
            var dropData = IsJungle(blockMetadata) ? DropsData[1] : DropsData[0];
            AddDropItem(result, dropData, blockMetadata);

            if (IsOak(blockMetadata))
            {
                dropData = DropsData[2];
                // The extra drop is added only when the third entry's id is 260; otherwise these
                // variants give the first entry alone.
                if (dropData.Id == 260)
                {
                    AddDropItem(result, dropData, blockMetadata);
                }
            }
            return result;
        }

        bool IsJungle(byte metadata)
        {
            switch (metadata)
            {
                case 0x3:
                case 0x7:
                case 0xB:
                case 0xF:
                    return true;
                default:
                    return false;
            }
        }

        bool IsOak(byte metadata)
        {
            switch (metadata)
            {
                case 0x0:
                case 0x4:
                case 0x8:
                case 0xC:
                    return true;
                default:
                    return false;
            }
        }
    }
}
