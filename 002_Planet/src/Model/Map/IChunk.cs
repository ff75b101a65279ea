/*
 * Declares one chunk of the map. It holds the block array, height maps, biomes, chunklets, rent
 * and combat settings, and block access by coordinates. Initialize gives it its position, content,
 * chunklets controller, block set and thread controller. Disposed passes the chunk itself, and
 * IsDisposed reports that state afterwards.
 */
using System;
using Planet.Controller;
using Planet.Controller.Map;
using Planet.Enums.View;
using Planet.Model.Map.Block;
using Planet.Tools.Map;

namespace Planet.Model.Map
{
	public interface IChunk
	{
		event Action<IChunk> Disposed;
		/// <summary>
		/// Settable here and on IChunkContent alike.
		/// </summary>
		bool AroundDependDataCalculated
		{
			get;
			set;
		}
		byte AttackMobsAllowed
		{
			get;
		}
		byte BiomeId
		{
			get;
		}
		byte[][] Biomes
		{
			get;
			set;
		}
		BlockData[] Blocks
		{
			get;
		}
		bool CanPrecipitate
		{
			get;
		}
		IChunklet[] Chunklets
		{
			get;
		}
		long DailyRentPrice
		{
			get;
			set;
		}
		/// <summary>
		/// HeightMap and PrecipitationHeightMap are jagged short arrays, the same type
		/// HighestNonEmptyBlockPositionY returns per column.
		/// </summary>
		short[][] HeightMap
		{
			get;
		}
		bool IsDisposed
		{
			get;
		}
		bool IsGrayscale
		{
			get;
			set;
		}
		bool IsReady
		{
			get;
			set;
		}
		bool IsRentable
		{
			get;
			set;
		}
		bool IsSpawnChunk
		{
			get;
			set;
		}
		bool IsStub
		{
			get;
		}
		bool PermitsPvp
		{
			get;
		}
		Vector2i Position
		{
			get;
		}
		short[][] PrecipitationHeightMap
		{
			get;
		}
		long RenterId
		{
			get;
			set;
		}
		/// <summary>
		/// Named RentLeftTime here but RentTimeLeft on IChunkContent.
		/// </summary>
		long RentLeftTime
		{
			get;
			set;
		}
		ChunkRentStatus RentStatus
		{
			get;
			set;
		}
		string StringRentLeftTime
		{
			get;
		}
		string StringTTL
		{
			get;
		}
		object[] SyncObjects
		{
			get;
		}
		float Temperature
		{
			get;
		}
		long TTL
		{
			get;
		}
		bool CanBlockSeeTheSky(Vector3i position);
		void Dispose();
		/// <summary>
		/// Block access comes in int and Vector3i forms. GetBlockId returns only the int id at a
		/// position.
		/// </summary>
		BlockData GetBlockData(int x, int y, int z);
		BlockData GetBlockData(Vector3i pos);
		int GetBlockId(int x, int y, int z);
		short HighestNonEmptyBlockPositionY(int x, int z);
		void Initialize(
			Vector2i pos, 
			IChunkContent content,
			IChunkletsController chunkletsController, 
			IBlockSet blockSet,
			IThreadController threadController);
		void SetBlockData(BlockData blockData, Vector3i pos);
		void SetBlockData(BlockData blockData, int x, int y, int z);
		/// <summary>
		/// Shares the int coordinate signature of SetBlockData; the contract does not state how the
		/// two differ.
		/// </summary>
		void SetBlockLite(BlockData blockData, int x, int y, int z);
		void UpdateHasBlockOnHeightMapOnChunklets();
	}
}
