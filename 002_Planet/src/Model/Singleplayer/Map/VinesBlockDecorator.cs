/*
 * Spreads vines on random ticks and decides what breaking them yields. For a vine cell, UpdateTick
 * grows either one cell down or sideways around the supporting block, with equal odds. It writes
 * through the put-block service and returns the cells it filled.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
	public class VinesBlockDecorator : BlockDecorator, IBlockDynamic
	{
		private const int VinesBlockId = 106;
		private const int ShearsItemId = 359;
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public VinesBlockDecorator(IMap map, ISingleplayerPutBlockService putBlockService)
		{
			_putBlockService = putBlockService;
			_map = map;
		}

		public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
		{
			var newBlocks = new List<Vector3i>();
			BlockData blockData = _map.GetBlockData(pos);
			// Only one tick in four, when Random.Next(4) returns 0, grows anything.
			if (blockData.Id == VinesBlockId && Random.Next(4) == 0)
			{
				newBlocks.AddRange(Random.Next(2) == 0
					? CreateVineDown(pos.X, pos.Y - 1, pos.Z, blockData.Metadata)
					: CreateVineNear(pos.X, pos.Y, pos.Z, blockData.Metadata));
			}
			return newBlocks;
		}

		public override List<pItemStack> HarvestBlock(Vector3i position, byte blockMetadata, int itemId)
		{
			// Shears yield one vine item with metadata 0; any other item yields nothing.
			if (itemId == ShearsItemId)
			{
				return new List<pItemStack>
				{
					new pItemStack {item = new pItem {type = VinesBlockId, metadata = 0}, size = 1}
				};
			}
			return new List<pItemStack>();
		}

		/// <summary>
		/// Grows vines around a supporting block at (x, y, z), which must be non-empty and not a
		/// vine. Each entry of Directions except the last two is checked using only its X and Z
		/// offsets. An empty cell there gets a vine with metadata 8 for negative X, 2 for positive
		/// X, 1 for negative Z or 4 for positive Z.
		/// </summary>
		private IEnumerable<Vector3i> CreateVine(int x, int y, int z)
		{
			var modifiedList = new List<Vector3i>();
			byte metadata = 0;
			BlockData blockData = _map.GetBlockData(x, y, z);
			if (blockData.IsEmpty || blockData.Id == VinesBlockId)
			{
				return modifiedList;
			}
			for (int i = 0; i < Vector3i.Directions.Length - 2; i++)
			{
				Vector3i direction = Vector3i.Directions[i];

				blockData = _map.GetBlockData(x + direction.X, y, z + direction.Z);
				if (direction.X < 0)
				{
					metadata = 8;
				}
				else if (direction.X > 0)
				{
					metadata = 2;
				}
				else if (direction.Z < 0)
				{
					metadata = 1;
				}
				else if (direction.Z > 0)
				{
					metadata = 4;
				}
				if (!blockData.IsEmpty)
				{
					continue;
				}
				modifiedList.Add(new Vector3i(x + direction.X, y, z + direction.Z));
				_putBlockService.PutBlockData(VinesBlockId, metadata, new Vector3i(x + direction.X, y, z + direction.Z));
			}
			return modifiedList;
		}

		private IEnumerable<Vector3i> CreateVineDown(int x, int y, int z, int metadata)
		{
			var newBlocks = new List<Vector3i>();
			// The cell below must be empty; the new vine copies the parent's metadata.
			if (!_map.GetBlockData(x, y, z).IsEmpty)
			{
				return newBlocks;
			}
			newBlocks.Add(new Vector3i(x, y, z));
			_putBlockService.PutBlockData(VinesBlockId, (byte) metadata, new Vector3i(x, y, z));
			return newBlocks;
		}

		private IEnumerable<Vector3i> CreateVineNear(int x, int y, int z, int metadata)
		{
			// Metadata 8, 2, 1 and 4 each pick one side cell of the vine as the support to grow
			// around; 3 and any other value grow nothing.
			switch (metadata)
			{
				default:
					if (metadata == 8)
					{
						return CreateVine(x + 1, y, z);
					}
					break;
				case 2:
					return CreateVine(x - 1, y, z);
				case 1:
					return CreateVine(x, y, z + 1);
				case 4:
					return CreateVine(x, y, z - 1);
				case 3:
					break;
			}
			return new List<Vector3i>();
		}
	}
}
