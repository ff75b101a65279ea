using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// A spring: a liquid source set into a stone wall, with stone above and below, stone on three
    /// sides and an opening on the fourth.
    /// </summary>
    public class WorldGenLiquids : Decorator
    {
        private readonly byte _blockId;

        public WorldGenLiquids(int blockId)
        {
            _blockId = (byte)blockId;
        }

        public override DecoratorType Type => DecoratorType.Liquids;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;
            // The side checks read one block around, which must lie inside the chunk.
            if (blockX < 1 || blockX > 14 || blockZ < 1 || blockZ > 14 || blockY < 1 || blockY >= worldHeight - 1)
            {
                return;
            }

            var index = blockZ + (blockY << 4) + (blockX << Chunk.SIZE_YZ_BITS);
            if (blocks[index + (1 << 4)].Id != 1 || blocks[index - (1 << 4)].Id != 1)
            {
                return;
            }

            if (!blocks[index].IsEmpty && blocks[index].Id != 1)
            {
                return;
            }

            var stone = 0;
            var air = 0;
            var sides = new[]
            {
                blocks[index + (1 << Chunk.SIZE_YZ_BITS)], blocks[index - (1 << Chunk.SIZE_YZ_BITS)],
                blocks[index + 1], blocks[index - 1]
            };

            foreach (var side in sides)
            {
                if (side.Id == 1)
                {
                    ++stone;
                }
                else if (side.IsEmpty)
                {
                    ++air;
                }
            }

            if (stone == 3 && air == 1)
            {
                blocks[index] = blockDataFactory.CreateBlockData(_blockId, 0, 31);
            }
        }
    }
}
