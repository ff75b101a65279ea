/*
 * Bed blocks drop their item only when BedBlock.IsBlockHeadOfBed accepts the metadata. Any other
 * part, or a decorator whose Block is not a BedBlock, drops an empty list.
 */
using System.Collections.Generic;
using Planet.Model.Map.Block.Data;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
    public class BedBlockDecorator : BlockDecorator
    {
        public override List<pItemStack> GetDropBlocks(byte blockMetadata = 0) => Block is BedBlock bedBlock
            ? bedBlock.IsBlockHeadOfBed(blockMetadata) ? base.GetDropBlocks(blockMetadata) : new List<pItemStack>()
            : new List<pItemStack>();
    }
}
