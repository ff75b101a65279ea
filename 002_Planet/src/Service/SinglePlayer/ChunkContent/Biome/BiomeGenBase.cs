/*
 * Shapes the surface of one x,z column of a chunk and holds per-biome settings that subclass
 * constructors overwrite after the base constructor sets grass over dirt, a decorator and default
 * spawn lists. GenTerrainBlocks forwards to GenerateBiomeTerrain, which walks the column from top
 * to bottom and turns stone into bedrock, top, filler or gravel while tracking surface depth
 * between iterations. Decorate hands the chunk to the BiomeDecorator, and the Pick methods supply
 * block choices for plants and trees.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public abstract class BiomeGenBase : IBiomeGenBase
    {
        /// <summary>
        /// Reached only through the virtual getters, which subclasses may override.
        /// </summary>
        private readonly float _baseHeight;
        private readonly float _heightVariation;
        private readonly float _rainfall;
        protected readonly IBlockDataFactory BlockDataFactory;
        /// <summary>
        /// Filled by the base constructor before subclass constructors run, so a subclass must
        /// Clear a list to replace it rather than extend it.
        /// </summary>
        protected SpawnList SpawnableCaveCreatureList;
        protected SpawnList SpawnableCreatureList;
        protected SpawnList SpawnableMonsterList;
        protected SpawnList SpawnableWaterCreatureList;

        protected BiomeGenBase(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
        {
            BiomeId = id;
            // Default surface pair looked up in blockSet; subclasses overwrite it through the
            // protected setters.
            TopBlock = new ItemKey(blockSet[(int)BlockType.Grass].Id, 0);
            FillerBlock = new ItemKey(blockSet[(int)BlockType.Dirt].Id, 0);
            BlockDataFactory = blockDataFactory;

            _baseHeight = baseHeight;
            _heightVariation = heightVariation;
            _rainfall = rainfall;
            // Built with this before subclass constructor bodies run, and those bodies then
            // replace its Decorations.
            this.BiomeDecorator = new BiomeDecorator(this, decoratorFactory);

            SpawnableMonsterList = new SpawnList();
            SpawnableCreatureList = new SpawnList();
            SpawnableWaterCreatureList = new SpawnList();
            SpawnableCaveCreatureList = new SpawnList();
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Sheep, 25, 4, 4));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Cow, 35, 4, 4));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Pig, 25, 4, 4));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Rabbit, 25, 2, 3));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Chicken, 10, 3, 4));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Spider, 100, 4, 4));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Zombie, 100, 4, 4));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Skeleton, 100, 4, 4));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Witch, 5, 1, 2));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Creeper, 25, 1, 3));
        }

        public BiomeDecorator BiomeDecorator { get; protected set; }

        public byte BiomeId { get; private set; }

        public virtual ItemKey FillerBlock { get; protected set; }

        public bool IsCanPrecipitate { get; protected set; }

        public bool IsHighHumidity
        {
            // Strict comparison: a rainfall of exactly 0.85 is not high humidity.
            get { return _rainfall > 0.85f; }
        }

        /// <summary>
        /// 0 unless a subclass sets it; GenerateBiomeTerrain picks ice over water when it is below
        /// 0.15.
        /// </summary>
        public float Temperature { get; protected set; }

        public virtual ItemKey TopBlock { get; protected set; }

        public virtual void Decorate(IChunkContent chunkContent, int chunkMapX, int chunkMapZ,
            System.Random random)
        {
            // The setter is protected, so a subclass may leave this null; decoration is then
            // skipped.
            if (this.BiomeDecorator != null)
            {
                this.BiomeDecorator.Decorate(chunkContent, chunkMapX, chunkMapZ, random, BlockDataFactory);
            }
        }

        public virtual void GenTerrainBlocks(System.Random random, IChunkContent chunkContent, int x,
            int z, float noiseValue, int seaLevel)
        {
            GenerateBiomeTerrain(random, chunkContent, x, z, noiseValue, seaLevel);
        }

        public virtual float GetBaseHeight()
        {
            return _baseHeight;
        }

        public virtual float GetHeightVariation()
        {
            return _heightVariation;
        }

        public SpawnList GetSpawnableList(CreatureType creatureType)
        {
            // Ambient maps to the cave list; any other value returns null.
            switch (creatureType)
            {
                case CreatureType.Monster:
                    return SpawnableMonsterList;
                case CreatureType.Creature:
                    return SpawnableCreatureList;
                case CreatureType.WaterCreature:
                    return SpawnableWaterCreatureList;
                case CreatureType.Ambient:
                    return SpawnableCaveCreatureList;
                default:
                    return null;
            }
        }

        public bool IsEqualsTo(IBiomeGenBase biome)
        {
            // Matches by runtime type, not BiomeId: two instances of the same class with different
            // ids match, a subclass and its parent do not, and null gives false.
            return biome == this || ((biome != null) && (this.GetType() == biome.GetType()));
        }

        public virtual Couple<byte, byte> PickRandomDoubleGrass(System.Random rand, Vector3i position)
        {
            return new Couple<byte, byte>((byte)BlockType.DoublePlant, 2);
        }

        public virtual Couple<byte, byte> PickRandomFlower(System.Random rand, Vector3i position)
        {
            // Next(3) gives 0, 1 or 2, so red comes one time in three and yellow two times in
            // three.
            if (rand.Next(3) <= 0)
            {
                return new Couple<byte, byte>((byte)BlockType.RedFlower, 0);
            }

            return new Couple<byte, byte>((byte)BlockType.YellowFlower, 0);
        }

        public virtual Couple<byte, byte> PickRandomGrass(System.Random rand, Vector3i position)
        {
            return new Couple<byte, byte>((byte)BlockType.TallGrass, 1);
        }

        public virtual TreeData PickRandomTree(System.Random rand, Vector3i position)
        {
            return new TreeData((int)BlockType.Wood, 0, (int)BlockType.Leaves, 0);
        }

        private void GenerateBiomeTerrain(System.Random random, IChunkContent chunkContent, int x, int z,
            float noiseValue, int seaLevel)
        {
            BlockData[] blocks = chunkContent.Blocks;

            // Local copies let one surface switch to stone and air without touching the
            // properties; they are restored near sea level.
            ItemKey fillerBlock = FillerBlock;
            ItemKey topBlock = TopBlock;
            // -1 means no surface has started since the last air block; a value above 0 counts
            // filler blocks still to place.
            int deviationHeight = -1;
            bool fillerExtended = false;

            // E.g. noiseValue 6 gives 2 + 3 + under 0.25, truncated to 5; noiseValue -9 gives 0
            // plus a fraction, so 0, which means bare stone.
            int thickness = (int)(noiseValue / 3.0F + 3.0F + (random.NextDouble() * 0.25D));

            // Masking maps x 37 to 5 and x -1 to 15.
            int xInChunk = x & 15;
            int zInChunk = z & 15;
            // Blocks.Length / 256 is the column height when each level holds 16 x 16 blocks.
            for (int i = chunkContent.Blocks.Length / 256 - 1; i >= 0; --i)
            {
                //we gen Bedrock on random height
                if (i <= random.Next(5))
                {
                    // Next(5) is drawn anew on each level: level 0 is always bedrock, level 4 one
                    // time in five, level 5 and up never, and each draw shifts the later random
                    // values.
                    var bedrockBlock = BlockDataFactory.CreateBlockData((byte)BlockType.Bedrock, 0, (byte)BlockLight.Normal);

                    // z sits in the low 4 bits, y is multiplied by 16 and x is shifted by
                    // Chunk.SIZE_YZ_BITS; every write below uses this index.
                    blocks[zInChunk + (i << 4) + (xInChunk << (Chunk.SIZE_YZ_BITS))] = bedrockBlock;
                }
                else
                {
                    // Only air and stone are acted on; other ids stay as they are and keep the
                    // depth count.
                    BlockData currentBlockData = blocks[zInChunk + (i << 4) + (xInChunk << (Chunk.SIZE_YZ_BITS))];

                    // Air ends the surface, so the next stone below, such as a cave floor, gets
                    // its own top layer.
                    if (currentBlockData.Id == (byte)BlockType.Air)
                    {
                        deviationHeight = -1;
                    }
                    else if (currentBlockData.Id == (byte)BlockType.Stone)
                    {
                        if (deviationHeight == -1)
                        {
                            if (thickness <= 0)
                            {
                                topBlock = new ItemKey((int)BlockType.Air, 0);
                                fillerBlock = new ItemKey((int)BlockType.Stone, 0);
                            }
                            else if ((i >= seaLevel - 4) && (i <= seaLevel + 1))
                            {
                                // Within seaLevel-4 to seaLevel+1 the biome blocks come back,
                                // undoing a stone or air switch made higher up.
                                fillerBlock = FillerBlock;
                                topBlock = TopBlock;
                            }

                            if ((i < seaLevel) && (topBlock.Id == (int)BlockType.Air))
                            {
                                topBlock = new ItemKey(Temperature < 0.15f ? (int)BlockType.IceSnow : (int)BlockType.WaterStatic, 0);
                            }

                            deviationHeight = thickness;
                            fillerExtended = false;

                            // With seaLevel 63 and thickness 4, stone first met at 70 gets the top
                            // block, at 50 (below 52) gravel, and at 55 filler.
                            if (i >= seaLevel - 1)
                            {
                                currentBlockData = BlockDataFactory.CreateBlockData((byte)topBlock.Id, (byte)topBlock.Metadata, (byte)BlockLight.Normal);

                                blocks[zInChunk + (i << 4) + (xInChunk << (Chunk.SIZE_YZ_BITS))] = currentBlockData;
                            }
                            else if (i < (seaLevel - 7) - thickness)
                            {
                                // Lower surfaces in this column also fall in this branch, so they
                                // get gravel over stone filler; the band that restores biome
                                // blocks lies above.
                                topBlock = new ItemKey((int)BlockType.Air, 0);
                                fillerBlock = new ItemKey((int)BlockType.Stone, 0);

                                currentBlockData = BlockDataFactory.CreateBlockData((byte)BlockType.Gravel, 0, (byte)BlockLight.Normal);

                                blocks[zInChunk + (i << 4) + (xInChunk << (Chunk.SIZE_YZ_BITS))] = currentBlockData;
                            }
                            else
                            {
                                currentBlockData = BlockDataFactory.CreateBlockData((byte)fillerBlock.Id, (byte)fillerBlock.Metadata, (byte)BlockLight.Normal);

                                blocks[zInChunk + (i << 4) + (xInChunk << (Chunk.SIZE_YZ_BITS))] = currentBlockData;
                            }
                        }
                        else if (deviationHeight > 0)
                        {
                            // Once the count reaches 0, stone below the filler depth stays stone.
                            --deviationHeight;
                            currentBlockData = BlockDataFactory.CreateBlockData((byte)fillerBlock.Id, (byte)fillerBlock.Metadata, (byte)BlockLight.Normal);

                            blocks[zInChunk + (i << 4) + (xInChunk << (Chunk.SIZE_YZ_BITS))] = currentBlockData;

                            // Once per surface, sand filler is extended by Next(4) plus the height
                            // above level 63, e.g. 7 to 10 more blocks at level 70.
                            if ((deviationHeight == 0) && !fillerExtended && (fillerBlock.Id == (byte)(BlockType.Sand)))
                            {
                                fillerExtended = true;
                                deviationHeight = random.Next(4) + MathU.Max(0, i - 63);
                            }
                        }
                    }
                }
            }
        }
    }
}
