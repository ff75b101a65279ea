/*
 * Cold variant of BiomeGenTaiga. After the taiga constructor runs, it sets Temperature -0.5, puts
 * grass back as the top block and replaces the decorator list with snow, standard trees, grass,
 * mushrooms and double plants.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenColdTaiga : BiomeGenTaiga
    {
        public BiomeGenColdTaiga(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            // Below 0.15, so underwater air tops in this biome become IceSnow.
            Temperature = -0.5f;
            TopBlock = new ItemKey((int)BlockType.Grass, 0);
            // Replaces, rather than extends, whatever list BiomeGenTaiga set.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Snow)),
                new DecoratorsPerChunk(10, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Mushroom)),
                new DecoratorsPerChunk(7, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }
    }
}
