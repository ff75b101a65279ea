using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Taiga of giant pines over a floor of podzol and coarse dirt, with ferns and mushrooms.
    /// </summary>
    public class BiomeGenMegaTaiga : BiomeGenTaiga
    {
        public BiomeGenMegaTaiga(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.3f;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(MegaTreeType)),
                new DecoratorsPerChunk(8, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(DecoratorType.Mushroom)),
                new DecoratorsPerChunk(7, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(7, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }

        /// <summary>
        /// The giant tree of this taiga.
        /// </summary>
        protected virtual DecoratorType MegaTreeType => DecoratorType.MegaPineTree;

        public override void GenTerrainBlocks(System.Random random, Planet.Model.Map.IChunkContent chunkContent, int x, int z, float noiseValue, int seaLevel)
        {
            // Reset per column, since one biome object serves every column.
            TopBlock = new ItemKey(2, 0);
            FillerBlock = new ItemKey(3, 0);

            // Coarse dirt (metadata 1) where the noise is high, podzol (metadata 2) over most of
            // the rest.
            if (noiseValue > 1.75f)
            {
                TopBlock = new ItemKey(3, 1);
            }
            else if (noiseValue > -0.95f)
            {
                TopBlock = new ItemKey(3, 2);
            }

            base.GenTerrainBlocks(random, chunkContent, x, z, noiseValue, seaLevel);
        }
    }
}
