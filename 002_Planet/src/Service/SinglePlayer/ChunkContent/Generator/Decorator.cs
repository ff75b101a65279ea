/*
 * Abstract base for decorators: subclasses supply Type and a Decorate pass over a chunk's blocks,
 * heights and biomes, while BiomeLibrary stays null until SetBiomeLibrary is called.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using System;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
	public abstract class Decorator : IDecorator
	{
		protected IBiomeLibrary BiomeLibrary;

		public abstract DecoratorType Type { get; }

		public abstract void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory);

		public void SetBiomeLibrary(IBiomeLibrary biomeLibrary)
		{
			BiomeLibrary = biomeLibrary;
		}
	}
}
