using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Decorator that can also grow in a loaded world, from a sapling, a mushroom or bone meal.
    /// During generation it reads and writes the block arrays of one chunk in chunk coordinates;
    /// while growing it goes through the map and the put-block service in world coordinates.
    /// </summary>
    public abstract class GrowingDecorator : Decorator
    {
        protected readonly IBlockDataFactory BlockDataFactory;
        protected IMap Map;
        /// <summary>
        /// Metadata of the block that grows; 0 during generation.
        /// </summary>
        protected byte GrowingMetadata;

        private readonly object _lock = new object();
        private BlockData[] _blocks;
        private short[][] _heights;
        private byte[][] _biomes;
        private ISingleplayerPutBlockService _putBlockService;
        private List<Vector3i> _changedPositions;

        protected GrowingDecorator(IBlockDataFactory blockDataFactory)
        {
            BlockDataFactory = blockDataFactory;
        }

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            // One instance serves every biome, so a generation pass and a growth on another
            // thread must not mix their arrays.
            lock (_lock)
            {
                _blocks = blocks;
                _heights = heights;
                _biomes = biomes;
                Map = null;
                GrowingMetadata = 0;
                try
                {
                    DecorateAt(blockX, blockY, blockZ, random);
                }
                finally
                {
                    _blocks = null;
                    _heights = null;
                    _biomes = null;
                }
            }
        }

        /// <summary>
        /// Grows the decoration at a world position and returns every position it changed.
        /// </summary>
        public IEnumerable<Vector3i> Decorate(ISingleplayerPutBlockService putBlockService, IMap map, Vector3i position, byte metadata = 0)
        {
            lock (_lock)
            {
                Map = map;
                _putBlockService = putBlockService;
                _changedPositions = new List<Vector3i>();
                GrowingMetadata = metadata;
                try
                {
                    DecorateAt(position.X, position.Y, position.Z, new System.Random());
                    return _changedPositions;
                }
                finally
                {
                    Map = null;
                    _putBlockService = null;
                    _changedPositions = null;
                }
            }
        }

        protected abstract void DecorateAt(int blockX, int blockY, int blockZ, System.Random random);

        /// <summary>
        /// Outside the chunk, or outside the world height, a stub block is returned, which is never
        /// empty.
        /// </summary>
        protected BlockData GetBlock(int x, int y, int z)
        {
            if (Map != null)
            {
                return y < 0 || y >= Map.WorldHeight ? Planet.Model.Map.Block.BlockDataFactory.StubBlockData : Map.GetBlockData(x, y, z);
            }

            if (!IsInChunk(x, y, z))
            {
                return Planet.Model.Map.Block.BlockDataFactory.StubBlockData;
            }

            return _blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)];
        }

        protected int GetBiome(int x, int z)
        {
            if (Map != null)
            {
                var local = Chunk.ToLocalPosition(x, 0, z);
                return Map.GetChunk(Chunk.ToChunkPosition(x, z)).Biomes[local.X][local.Z];
            }

            return _biomes[x & 15][z & 15];
        }

        /// <summary>
        /// The first empty height above the ground of the column.
        /// </summary>
        protected int GetHeight(int x, int z)
        {
            if (Map != null)
            {
                var local = Chunk.ToLocalPosition(x, 0, z);
                return Map.GetChunk(Chunk.ToChunkPosition(x, z)).HeightMap[local.X][local.Z];
            }

            return _heights[x & 15][z & 15];
        }

        protected int GetWorldHeight()
        {
            return Map != null ? Map.WorldHeight : _blocks.Length / 256;
        }

        protected bool IsInChunk(int x, int y, int z)
        {
            return x >= 0 && x < 16 && z >= 0 && z < 16 && y >= 0 && y < _blocks.Length / 256;
        }

        /// <summary>
        /// Cells outside the chunk are skipped during generation.
        /// </summary>
        protected void SetBlockData(int x, int y, int z, byte blockId, byte metadata)
        {
            if (Map != null)
            {
                if (y < 0 || y >= Map.WorldHeight)
                {
                    return;
                }

                var position = new Vector3i(x, y, z);
                _putBlockService.PutBlockData(blockId, metadata, position);
                _changedPositions.Add(position);
                return;
            }

            if (IsInChunk(x, y, z))
            {
                _blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)] = BlockDataFactory.CreateBlockData(blockId, metadata, 31);
            }
        }
    }
}
