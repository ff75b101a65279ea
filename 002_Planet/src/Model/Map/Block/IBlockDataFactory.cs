/*
 * Creates BlockData from a block id or a Block. Data is optional, and light can be given as one
 * combined value or split into sky and block parts.
 */
namespace Planet.Model.Map.Block
{
    public interface IBlockDataFactory
    {
        BlockData CreateBlockData(byte blockId);
        BlockData CreateBlockData(byte blockId, byte data, byte skyLight, byte blockLight);
        BlockData CreateBlockData(Block block, byte data = 0);
        BlockData CreateBlockData(byte blockId, byte data, byte light);
    }
}
