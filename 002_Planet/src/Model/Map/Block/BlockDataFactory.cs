/*
 * Creates BlockData whose flag bits come from the block kind registered in the block set.
 * Caller-supplied data is cut to its five metadata bits first, so it cannot overwrite the opaque,
 * visible or solid flags.
 */
namespace Planet.Model.Map.Block
{
    public class BlockDataFactory : IBlockDataFactory
    {
        public const byte OpaqueBlockMask = 32;
        public const byte SolidBlockMask = 128;
        public const byte VisibleBlockMask = 64;
        /// <summary>
        /// Id 255 with no flag bits and both light nibbles at 1.
        /// </summary>
        public static readonly BlockData StubBlockData = new BlockData(255);

        private readonly IBlockSet _blockSet;

        public BlockDataFactory(IBlockSet blockSet)
        {
            _blockSet = blockSet;
        }

        public BlockData CreateBlockData(byte blockId)
        {
            // Metadata is 0 here, so the data byte holds only flags.
            byte data = SetBlockDataFlags(blockId);
            return new BlockData(blockId, data);
        }

        public BlockData CreateBlockData(byte blockId, byte data, byte skyLight, byte blockLight)
        {
            // For example, 0xE5 keeps only 0x05 before the flags are ORed in.
            data &= 0x1f;
            data |= SetBlockDataFlags(blockId);
            return new BlockData(blockId, data, skyLight, blockLight);
        }

        public BlockData CreateBlockData(Block block, byte data = 0)
        {
            data &= 0x1f;
            data |= SetBlockDataFlags(block.Id);
            return new BlockData(block, data);
        }

        public BlockData CreateBlockData(byte blockId, byte data, byte light)
        {
            Block block = _blockSet[blockId];
            data &= 0x1f;
            data |= SetBlockDataFlags(blockId);
            return new BlockData(block, data, light);
        }

        private byte SetBlockDataFlags(byte blockId)
        {
            byte result = 0;

            // Ids with no registered block get no flags, so their data reads as invisible and
            // transparent.
            Block block = _blockSet[blockId];
            if (block != null)
            {
                if (block.IsFullyOpaque)
                {
                    result |= OpaqueBlockMask;
                }

                if (block.IsSolid)
                {
                    result |= SolidBlockMask;
                }

                result |= VisibleBlockMask;
            }

            return result;
        }
    }
}
