/*
 * Holds one column of blocks, 16 by 16 wide and SIZE_Y tall, in a flat array, together with its
 * height maps, biome grid and the chunklets that slice it vertically. A chunk is built empty and
 * becomes usable only after Initialize takes over the arrays of an IChunkContent, counts solid and
 * empty cells per chunklet and loads cauldron and sign entities. Dispose drops the chunklets and
 * the content and raises Disposed. Writes go through SetBlockData, which locks the chunklet's sync
 * object and keeps its counts current, or through SetBlockLite, which skips the counts; the static
 * helpers convert between world, chunk and local coordinates using shifts and masks.
 */
using System;
using Planet.Controller;
using Planet.Controller.Map;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item.Data;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Map
{
	public class Chunk : IChunk
	{
		public Chunk(Vector2i pos)
		{
			Position = pos;
			RentStatus = ChunkRentStatus.AvailableForRent;
			// IsStub is virtual; a type that reports a stub gets an all-zero height map that is
			// also used as PrecipitationHeightMap, since no content is ever supplied to it.
			if (IsStub)
			{
				HeightMap = new short[SIZE_X][];
				for (int x = 0; x < SIZE_X; x++)
				{
					HeightMap[x] = new short[SIZE_Z];
				}
				PrecipitationHeightMap = HeightMap;
			}
			else
			{
				IsReady = false;
			}
		}
		public event Action<IChunk> Disposed;
		public IChunklet[] Chunklets { get; private set; }
		public object[] SyncObjects { get; private set; }
		public byte[][] Biomes { get; set; }
		/// <summary>
		/// The biome of the column at local (7,7) stands for the whole chunk; Biomes is null until
		/// Initialize unless it is set directly, so reading this earlier throws.
		/// </summary>
		public byte BiomeId => Biomes[7][7];
		public BlockData[] Blocks { get; private set; }
		public short[][] HeightMap { get; private set; }
		public short[][] PrecipitationHeightMap { get; private set; }
		public string StringTTL => MillisecondsToStringTime(TTL);
		private string MillisecondsToStringTime(long milliseconds)
		{
			TimeSpan timeSpan = TimeSpan.FromMilliseconds(milliseconds);
			if (timeSpan.Days > 0)
			{
				return string.Format(LangResources.Game.TTLDaysHours, timeSpan.Days, timeSpan.Hours);
			}
			return string.Format(LangResources.Game.TTLHoursMinutes, timeSpan.Hours, timeSpan.Minutes);
		}
		/// <summary>
		/// True both before the first Initialize and after Dispose, because Chunklets is null in
		/// each case.
		/// </summary>
		public bool IsDisposed => Chunklets == null;
		public bool IsReady { get; set; }

		/// <summary>
		/// These rent and climate members read through to the content. With no content (before
		/// Initialize or after Dispose) the getters give 0 or false and the setters do nothing.
		/// </summary>
		public bool IsRentable
		{
			get => _content != null && _content.IsRentable;
			set
			{
				if (_content == null)
					return;
				_content.IsRentable = value;
			}
		}
		public bool IsGrayscale { get; set; }
		public bool IsSpawnChunk { get; set; }

		public virtual bool IsStub => false;

		public Vector2i Position { get; protected set; }

		public long RentLeftTime
		{
			get => _content is null ? 0 : _content.RentTimeLeft;
			set
			{
				if (_content is null)
					return;
				_content.RentTimeLeft = value;
			}
		}
		public string StringRentLeftTime => MillisecondsToStringTime(RentLeftTime);

		public long DailyRentPrice
		{
			get => _content is null ? 0 : _content.DailyRentPrice;
			set
			{
				if (_content is null)
					return;
				_content.DailyRentPrice = value;
			}
		}

		public long RenterId
		{
			get => _content is null ? 0 : _content.RenterId;
			set
			{
				if (_content is null)
					return;
				_content.RenterId = value;
			}
		}

		public byte AttackMobsAllowed => _content?.AttackMobsAllowed ?? 0;

		public bool PermitsPvp => _content != null && _content.PermitsPvp;

		public float Temperature => _content?.Temperature ?? 0f;

		public bool CanPrecipitate => _content != null && _content.CanPrecipitate;

		public long TTL { get; private set; }

		public bool AroundDependDataCalculated { get; set; }

		/// <summary>
		/// Nulling Chunklets marks the chunk disposed and nulling SyncObjects makes SetBlockLite
		/// return early; the content's own Dispose raises its Disposing event before Disposed fires
		/// here.
		/// </summary>
		public void Dispose()
		{
			Chunklets = null;
			SyncObjects = null;
			if (_content != null)
			{
				_content.Dispose();
				_content = null;
			}
			OnDisposed();
		}
		public BlockData GetBlockData(Vector3i pos)
		{
			return GetBlockData(pos.X, pos.Y, pos.Z);
		}
		/// <summary>
		/// The index puts z fastest, then y, then x: with SIZE_Y 128, (x=1, y=2, z=3) maps to 3 +
		/// (2&lt;&lt;4) + (1&lt;&lt;11) = 2083. Only y is range-checked; an out-of-range y or a
		/// stub chunk gives the shared stub block.
		/// </summary>
		public BlockData GetBlockData(int x, int y, int z)
		{
			if (y > -1 && y < SIZE_Y && !IsStub)
				return Blocks[z + (y << SIZE_X_BITS) + (x << SIZE_YZ_BITS)];
			return BlockDataFactory.StubBlockData;
		}
		public void Initialize(Vector2i pos, IChunkContent content, IChunkletsController chunkletsController, IBlockSet blockSet, IThreadController threadController)
		{
			IsReady = false;
			if (content == null)
			{
				throw new ArgumentNullException("content");
			}
			if (content.Blocks == null)
			{
				throw new NullReferenceException("_content.Blocks is null");
			}
			if (content.HeightMap == null)
			{
				throw new NullReferenceException("_content.HeightMap is null");
			}
			if (content.PrecipitationHeightMap == null)
			{
				throw new NullReferenceException("_content.PrecipitationHeightMap is null");
			}
			// The chunk keeps references to the content's arrays, not copies, so later writes to
			// Blocks or HeightMap change the content as well.
			_content = content;
			Blocks = content.Blocks;
			TTL = content.TTL;
			Biomes = content.Biomes;
			HeightMap = content.HeightMap;
			PrecipitationHeightMap = content.PrecipitationHeightMap;
			AroundDependDataCalculated = content.AroundDependDataCalculated;
			// Chunklets and their lock objects are made on the first Initialize and reused on
			// later calls; after Dispose they are made again.
			if (Chunklets == null)
			{
				Chunklets = chunkletsController.CreateChunklets(this);
				SyncObjects = new object[Chunklets.Length];
				for (int i = 0; i < SyncObjects.Length; i++)
				{
					SyncObjects[i] = new object();
				}
			}
			for (int chunkletY = 0; chunkletY < Map.MaxChunkletY; chunkletY++)
			{
				int maxCount = 0;
				int minCount = 0;
				int yShift = chunkletY << 4;
				for (int x = 0; x < SIZE_X; x++)
				{
					for (int z = 0; z < SIZE_Z; z++)
					{
						// The scan leaves this value one above the column's topmost non-empty
						// block, and never below 1; a top block at y=4 gives 5. Cells from there
						// up to the chunklet top are added as empty without being read. Only the
						// cells below are checked, with opaque ones counted as solid and
						// transparent ones with Id 0 counted as empty.
						int highestNonEmptyBlockPosition = SIZE_Y - 1;
						while (Blocks[z + ((highestNonEmptyBlockPosition - 1) << SIZE_X_BITS) + (x << SIZE_YZ_BITS)].IsEmpty && highestNonEmptyBlockPosition > 1)
						{
							highestNonEmptyBlockPosition--;
						}
						int endY = MathU.Clamp(highestNonEmptyBlockPosition, yShift, yShift + Chunklet.SizeY);
						maxCount += yShift + Chunklet.SizeY - endY;
						for (int y = yShift; y < endY; y++)
						{
							BlockData block = Blocks[z + (y << SIZE_X_BITS) + (x << SIZE_YZ_BITS)];
							if (!block.IsTransparent)
							{
								minCount++;
							}
							else if (block.Id == 0)
							{
								maxCount++;
							}
						}
					}
				}
				Chunklets[chunkletY].EmptyBlocksCount = maxCount;
				Chunklets[chunkletY].SolidBlocksCount = minCount;
				// Cauldron info is cleared here and rebuilt from the open block entities below.
				Chunklets[chunkletY].CauldronsInfos.Clear();
			}
			if (content.OpenBlockEntities != null && content.OpenBlockEntities.Count > 0)
			{
				foreach (pBlockEntity openBlockEntity in content.OpenBlockEntities)
				{
					Vector3i blockPos = TDLBlockParser.ExtractPosition(openBlockEntity.block_index);
					var chunkletIndex = blockPos.Y / Chunklet.SizeY;
					var localBlockPos = Chunklet.ToLocalPosition(blockPos);
					switch (openBlockEntity.type)
					{
						case pBlockEntityType.CAULDRON:
							// No potion with rgb 0 gives the default water colour, no potion with
							// an rgb gives that packed colour, and any potion gives its entry in
							// the potion colour table.
							var color = openBlockEntity.cauldron.potion.metadata == PotionId.POTION_NONE && openBlockEntity.cauldron.potion.rgb == 0
								? BlockColors.DefaultCauldronWaterColor
								: openBlockEntity.cauldron.potion.metadata == PotionId.POTION_NONE
									? BlockColors.ExtractColor(openBlockEntity.cauldron.potion.rgb)
									: PotionHelper.InfoPotionColors[openBlockEntity.cauldron.potion.metadata];
							Chunklets[chunkletIndex].CauldronsInfos[localBlockPos] = new Chunklet.CauldronInfo(openBlockEntity.cauldron.potion.type, openBlockEntity.cauldron.potion.metadata, color);
							break;
						case pBlockEntityType.SIGN:
							// Text meshes are made on the main thread, and the check inside runs
							// there too, so a sign that already has a mesh or has an empty title
							// gets no new one.
							threadController.AddTaskToMainThread(() =>
							{
								if (!string.IsNullOrEmpty(openBlockEntity.sign.title) && !Chunklets[chunkletIndex].SignBlockText.ContainsKey(localBlockPos))
								{
									Chunklets[chunkletIndex].SignBlockText[localBlockPos] = chunkletsController.CreateTextMesh(openBlockEntity.sign.title);
								}
							}, false);
							break;
					}
				}
			}
			// Runs last because it needs Blocks, HeightMap and Chunklets all in place.
			UpdateHasBlockOnHeightMapOnChunklets();
		}
		public void UpdateHasBlockOnHeightMapOnChunklets()
		{
			for (int j = 0; j < Map.MaxChunkletY; j++)
			{
				Chunklets[j].HasBlockOnHeightMap = false;
			}
			for (int i = 0; i < SIZE_X; i++)
			{
				for (int k = 0; k < SIZE_Z; k++)
				{
					// Clamps the stored height into 0..SIZE_Y-1, writing back into the shared
					// array, before that height bounds the downward scan.
					HeightMap[i][k] = (short)MathU.Clamp(HeightMap[i][k], 0, SIZE_Y - 1);
					// Flags the chunklet holding the cell just below the topmost non-empty block:
					// a top block at y=40 flags the chunklet that contains y=39, and a top at 0
					// flags chunklet 0.
					int highestNonEmptyBlockPosition = MathU.Max(0, HighestNonEmptyBlockPositionY(i, k) - 1) >> Chunklet.SizeYBits;
					Chunklets[highestNonEmptyBlockPosition].HasBlockOnHeightMap = true;
				}
			}
		}
		public short HighestNonEmptyBlockPositionY(int x, int z)
		{
			// Scans down from the top to the height-map value and returns that value if no
			// non-empty block is found.
			for (int y = SIZE_Y - 1; y >= HeightMap[x][z]; y--)
			{
				if (!GetBlockData(x, y, z).IsEmpty)
				{
					return (short)y;
				}
			}
			return HeightMap[x][z];
		}
		public ChunkRentStatus RentStatus { get; set; }
		public void SetBlockData(BlockData blockData, Vector3i pos)
		{
			SetBlockData(blockData, pos.X, pos.Y, pos.Z);
		}
		public void SetBlockData(BlockData blockData, int x, int y, int z)
		{
			// Writes to stubs, to disposed chunks or at a y outside the chunklet range are
			// dropped.
			if (IsStub || IsDisposed)
				return;
			var chunkletY = y >> Chunklet.SizeYBits;
			if (chunkletY < 0 || chunkletY >= Map.MaxChunkletY)
				return;
			lock (SyncObjects[chunkletY])
			{
				var chunklet = Chunklets[chunkletY];
				int index = z + (y << SIZE_X_BITS) + (x << SIZE_YZ_BITS);
				BlockData before = Blocks[index];
				// Solid and empty counts change only when the old and new blocks differ in
				// transparency or emptiness, which keeps the counts from Initialize valid.
				if (before.IsTransparent && !blockData.IsTransparent)
				{
					chunklet.SolidBlocksCount++;
				}
				else if (!before.IsTransparent && blockData.IsTransparent)
				{
					chunklet.SolidBlocksCount--;
				}
				if (before.IsEmpty && !blockData.IsEmpty)
				{
					chunklet.EmptyBlocksCount--;
				}
				else if (!before.IsEmpty && blockData.IsEmpty)
				{
					chunklet.EmptyBlocksCount++;
				}
				Blocks[index] = blockData;
			}
		}
		public void SetBlockLite(BlockData blockData, int x, int y, int z)
		{
			if (IsStub)
				return;
			if (y < 0 || y >= SIZE_Y)
				return;
			var chunkletY = y >> Chunklet.SizeYBits;
			// SyncObjects is read once into a local so that a Dispose between the null check and
			// the lock cannot null it. This path leaves the chunklet counts unchanged.
			var syncObjects = SyncObjects;
			if (syncObjects == null)
				return;
			lock (syncObjects[chunkletY])
			{
				Blocks[z + (y << SIZE_X_BITS) + (x << SIZE_YZ_BITS)] = blockData;
			}
		}
		public bool CanBlockSeeTheSky(Vector3i position)
		{
			// A block sees the sky when it is at or above the column's height-map value.
			return position.Y >= HeightMap[position.X][position.Z];
		}
		public int GetBlockId(int x, int y, int z)
		{
			if (y > -1 && y < SIZE_Y && !IsStub)
				return Blocks[z + (y << SIZE_X_BITS) + (x << SIZE_YZ_BITS)].Id;
			return BlockDataFactory.StubBlockData.Id;
		}

		/// <summary>
		/// These are mutable statics, so InitHeight must run before any ChunkContent is built,
		/// because ChunkContent sizes its block array from BLOCKS_COUNT.
		/// </summary>
		public static byte SIZE_Y_BITS = 7;
		public static short SIZE_Y = (short)(1 << SIZE_Y_BITS);
		public static Vector2i ToChunkPosition(Vector3i worldPos)
		{
			return ToChunkPosition(worldPos.X, worldPos.Z);
		}
		public static Vector2i ToChunkPosition(Vector2i worldPos)
		{
			return ToChunkPosition(worldPos.X, worldPos.Z);
		}
		/// <summary>
		/// Arithmetic shifts round toward negative infinity, so x = 17 gives chunk 1 and x = -1
		/// gives chunk -1.
		/// </summary>
		public static Vector2i ToChunkPosition(int x, int z)
		{
			int chunkPosX = x >> SIZE_X_BITS;
			int chunkPosZ = z >> SIZE_Z_BITS;
			return new Vector2i(chunkPosX, chunkPosZ);
		}
		public static Vector3i ToLocalPosition(Vector3i worldPos)
		{
			return ToLocalPosition(worldPos.X, worldPos.Y, worldPos.Z);
		}
		public static Vector3 ToLocalPosition(Vector3 worldPos)
		{
			return ToLocalPosition(worldPos.x, worldPos.y, worldPos.z);
		}
		public static Vector3 ToLocalPosition(Vector2i chunkPosition, Vector3 worldPos)
		{
			return new Vector3(worldPos.x - (chunkPosition.X << SIZE_X_BITS), worldPos.y, worldPos.z - (chunkPosition.Z << SIZE_Z_BITS));
		}
		public static Vector3i ToLocalPosition(int x, int y, int z)
		{
			// Masking keeps the low four bits, so -1 becomes 15 and 17 becomes 1; y passes through
			// unchanged.
			int localPosX = x & MASK_X;
			int localPosZ = z & MASK_Z;
			return new Vector3i(localPosX, y, localPosZ);
		}
		public static Vector3 ToLocalPosition(float x, float y, float z)
		{
			// Flooring before masking places negatives correctly: x = -0.25 floors to -1, masks to
			// 15 and gives 15.75.
			int floorX = MathU.FloorToInt(x);
			int floorZ = MathU.FloorToInt(z);
			int localBlockX = floorX & MASK_X;
			int localBlockZ = floorZ & MASK_Z;
			float localX = localBlockX + (x - floorX);
			float localZ = localBlockZ + (z - floorZ);
			return new Vector3(localX, y, localZ);
		}
		public static Vector3i ToWorldPosition(Vector2i chunkPosition, Vector3i localPosition)
		{
			return ToWorldPosition(chunkPosition, localPosition.X, localPosition.Y, localPosition.Z);
		}
		public static Vector3i ToWorldPosition(Vector2i chunkPosition, int localX, int localY, int localZ)
		{
			// This reverses the local conversion: chunk 1 with local x 3 gives world x 19.
			int worldPosX = (chunkPosition.X << SIZE_X_BITS) + localX;
			int worldPosZ = (chunkPosition.Z << SIZE_Z_BITS) + localZ;
			return new Vector3i(worldPosX, localY, worldPosZ);
		}
		public static Vector3 ToWorldPosition(Vector2i chunkPosition, Vector3 localPosition)
		{
			float worldPosX = (chunkPosition.X << SIZE_X_BITS) + localPosition.x;
			float worldPosZ = (chunkPosition.Z << SIZE_Z_BITS) + localPosition.z;
			return new Vector3(worldPosX, localPosition.y, worldPosZ);
		}
		public static Vector3 ToWorldPosition(pMapPosition mapPosition)
		{
			pChunkPosition chunkPosition = mapPosition.chunk_position;
			// Protocol positions carry a chunk position plus offsets inside that chunk.
			float chunkWorldX = chunkPosition.x << SIZE_X_BITS;
			float chunkWorldZ = chunkPosition.z << SIZE_Z_BITS;
			float x = chunkWorldX + mapPosition.x;
			float z = chunkWorldZ + mapPosition.z;
			return new Vector3(x, mapPosition.y, z);
		}
		public static void InitHeight(int worldHeight)
		{
			// A height of 256 gives 8 bits, SIZE_Y 256, BLOCKS_COUNT 65536 and SIZE_YZ_BITS 12.
			SIZE_Y_BITS = (byte)MathU.Log(worldHeight, 2f);
			SIZE_Y = (short)(1 << SIZE_Y_BITS);
			BLOCKS_COUNT = SIZE_X * SIZE_Y * SIZE_Z;
			SIZE_YZ_BITS = (byte)(SIZE_X_BITS + SIZE_Y_BITS);
		}

		private void OnDisposed()
		{
			// The handler list is copied to a local first so it cannot become null between the
			// check and the call.
			Action<IChunk> onDisposed = Disposed;
			if (onDisposed != null)
			{
				onDisposed(this);
			}
		}
		public const byte SIZE_X = 16;
		public const byte SIZE_X_BITS = 4;
		public const byte SIZE_Z = 16;
		public const byte SIZE_Z_BITS = 4;
		private const int MASK_X = SIZE_X - 1;
		private const int MASK_Z = SIZE_Z - 1;
		/// <summary>
		/// Computed from the default 7 bits, giving 32768 blocks, until InitHeight runs.
		/// </summary>
		public static int BLOCKS_COUNT = SIZE_X * SIZE_Y * SIZE_Z;
		public static byte SIZE_YZ_BITS = (byte)(SIZE_X_BITS + SIZE_Y_BITS);

		private IChunkContent _content;
	}
}
