/*
 * Overlays the river pattern on the biome map cell by cell. Cells with biome value 0 or 24 pass
 * through. Any other cell becomes 0 where the river value is 7 and otherwise keeps its biome
 * value.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerRiverMix : GenLayer
    {
        private readonly GenLayer _biomePatternGeneratorChain;

        private readonly GenLayer _riverPatternGeneratorChain;

        public GenLayerRiverMix(long seed, GenLayer biomePattern, GenLayer riverPattern) : base(seed)
        {
            _biomePatternGeneratorChain = biomePattern;
            _riverPatternGeneratorChain = riverPattern;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            int[] ints = _biomePatternGeneratorChain.GetInts(areaX, areaY, areaWidth, areaHeight);
            int[] ints2 = _riverPatternGeneratorChain.GetInts(areaX, areaY, areaWidth, areaHeight);
            int[] array = new int[areaWidth*areaHeight];
            for (int i = 0; i < areaWidth*areaHeight; i++)
            {
                if (ints[i] != 0 && ints[i] != 24)
                {
                    // When the river value is 7 nothing is written, so the cell keeps the array's
                    // default of 0.
                    if (ints2[i] != 7)
                    {
                        array[i] = ints[i];
                    }
                }
                else
                {
                    array[i] = ints[i];
                }
            }
            return array;
        }

        /// <summary>
        /// Parent is null here, so base.InitWorldGenSeed would not reach the inputs. Both chains
        /// are therefore seeded explicitly before this layer's own seed.
        /// </summary>
        public override void InitWorldGenSeed(long seed)
        {
            _biomePatternGeneratorChain.InitWorldGenSeed(seed);
            _riverPatternGeneratorChain.InitWorldGenSeed(seed);
            base.InitWorldGenSeed(seed);
        }
    }
}
