/*
 * Empty abstract base; NoiseGeneratorPerlin derives from it.
 */
namespace Planet.Service.Singleplayer.ChunkContent
{
	public abstract class NoiseGenerator
	{
	}
}
