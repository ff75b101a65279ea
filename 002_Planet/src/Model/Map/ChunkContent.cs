/*
 * Holds the data for one chunk until a Chunk takes it over in Initialize: a flat block array, 16
 * by 16 height, precipitation-height and biome grids, open block entities, and rent and climate
 * values. Its arrays are sized from Chunk.BLOCKS_COUNT when it is constructed, so they follow
 * whatever world height InitHeight set beforehand.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using protocol;

namespace Planet.Model.Map
{
	public class ChunkContent : IChunkContent
	{
		public ChunkContent()
		{
			Blocks = new BlockData[Chunk.BLOCKS_COUNT];
			HeightMap = new short[Chunk.SIZE_X][];
			PrecipitationHeightMap = new short[Chunk.SIZE_X][];
			for (int i = 0; i < HeightMap.Length; i++)
			{
				HeightMap[i] = new short[Chunk.SIZE_Z];
				PrecipitationHeightMap[i] = new short[Chunk.SIZE_Z];
			}
			Biomes = new byte[Chunk.SIZE_X][];
			for (int i = 0; i < Biomes.Length; i++)
			{
				Biomes[i] = new byte[Chunk.SIZE_Z];
			}
			OpenBlockEntities = new List<pBlockEntity>();
			IsRentable = false;
		}
		public event Action<IChunkContent> Disposing;
		public bool AroundDependDataCalculated { get; set; }
		public byte AttackMobsAllowed { get; set; }
		public byte[][] Biomes { get; set; }
		public BlockData[] Blocks { get; set; }
		public bool CanPrecipitate { get; set; }
		public long DailyRentPrice { get; set; }
		public short[][] HeightMap { get; set; }
		public bool IsRentable { get; set; }
		public List<pBlockEntity> OpenBlockEntities { get; set; }
		public bool PermitsPvp { get; set; }
		public short[][] PrecipitationHeightMap { get; set; }
		public long RenterId { get; set; }
		public long RentTimeLeft { get; set; }
		public float Temperature { get; set; }
		public long TTL { get; set; }
		/// <summary>
		/// Only raises Disposing for its handlers and frees nothing itself.
		/// </summary>
		public void Dispose()
		{
			if (Disposing != null)
			{
				Disposing(this);
			}
		}
		public void Reset()
		{
			// Clears only the height map and replaces the entity list; blocks, biomes and the
			// precipitation map keep their values.
			for (int i = 0; i < HeightMap.Length; i++)
			{
				for (int j = 0; j < HeightMap[i].Length; j++)
				{
					HeightMap[i][j] = 0;
				}
			}
			OpenBlockEntities = new List<pBlockEntity>();
		}
	}
}
