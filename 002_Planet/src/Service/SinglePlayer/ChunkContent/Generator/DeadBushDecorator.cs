using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Dead bushes on sand and on hardened or stained clay around the spot.
    /// </summary>
    public class DeadBushDecorator : Decorator
    {
        private const byte DeadBushId = 32;

        public override DecoratorType Type => DecoratorType.DeadBush;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;

            // Four tries per call. Unlike cacti, a bush needs no free neighbours, so the whole
            // chunk from 0 to 15 is allowed.
            for (var i = 0; i < 4; ++i)
            {
                var x = blockX + random.Next(4) - random.Next(4);
                var z = blockZ + random.Next(4) - random.Next(4);
                if (x < 0 || x > 15 || z < 0 || z > 15)
                {
                    continue;
                }

                var y = heights[x][z];
                // The cell at the recorded height must still be empty, so a bush never replaces a
                // block another decorator has placed.
                if (y < 1 || y >= worldHeight || !blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)].IsEmpty)
                {
                    continue;
                }

                var groundId = blocks[z + ((y - 1) << 4) + (x << Chunk.SIZE_YZ_BITS)].Id;
                // Ids 12, 159 and 172 are the only accepted ground. Anything else leaves the spot
                // bare.
                if (groundId == 12 || groundId == 159 || groundId == 172)
                {
                    blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)] = blockDataFactory.CreateBlockData(DeadBushId, 0, 31);
                }
            }
        }
    }
}
