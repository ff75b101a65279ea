/*
 * Computes and spreads the power level stored in redstone wire metadata. CalculateCurrentChanges
 * works out a wire's new strength from its own level, neighboring wires (including one step up or
 * down past a side block) and indirect power. It then writes the result through the put-block
 * service and returns the cells to notify. Placing, breaking and neighbor changes all run this
 * recompute, and placing and breaking also notify wires around the cell. Every write and
 * notification goes through ISingleplayerPutBlockService.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
	public class RedstoneWireDecorator : BlockDecorator
	{
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public RedstoneWireDecorator(IMap map, ISingleplayerPutBlockService putBlockService)
		{
			_map = map;
			_putBlockService = putBlockService;
		}

		/// <summary>
		/// position is the removed block and direction leads from it to this wire, so the wire
		/// drops its first drop stack only when it sat directly on top of the removed block; every
		/// other side returns null.
		/// </summary>
		public override pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
		{
			if (direction != Vector3i.Up)
			{
				return null;
			}
			pItemStack stack = GetDropBlocks(0).FirstOrDefault();
			if (stack == null)
			{
				SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
			}
			return stack;
		}

		public override void OnBreakBlock(Vector3i position, byte metadata = 0)
		{
			base.OnBreakBlock(position, metadata);
			// Every neighbor in Directions is notified first, then this cell is recomputed;
			// CalculateCurrentChanges does nothing unless the map still holds a wire at position.
			for (int i = 0; i < Vector3i.Directions.Length; i++)
			{
				_putBlockService.NotifyNeighborsOfStateChange(position + Vector3i.Directions[i], true);
			}
			UpdateSurroundingRedstone(position);
			for (int j = 0; j < Vector3i.HorizontalDirections.Length; j++)
			{
				NotifyWireNeighborsOfStateChange(position + Vector3i.HorizontalDirections[j]);
			}
			// Wires one step diagonally are reached too: above the side cell when it is a full
			// cube, below it otherwise, matching the climb and drop rules used in
			// CalculateCurrentChanges.
			for (int k = 0; k < Vector3i.HorizontalDirections.Length; k++)
			{
				Vector3i pos = position + Vector3i.HorizontalDirections[k];
				Block block = _map.GetBlock(pos);
				if (block != null && block.IsNormalCube)
				{
					NotifyWireNeighborsOfStateChange(pos + Vector3i.Up);
				}
				else
				{
					NotifyWireNeighborsOfStateChange(pos + Vector3i.Down);
				}
			}
		}

		public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower, ISingleplayerTileEntity tileEntity = null)
		{
			UpdateSurroundingRedstone(currentBlockPosition);
		}

		public override void OnPutBlock(Vector3i worldPosition)
		{
			UpdateSurroundingRedstone(worldPosition);
			for (int i = 0; i < Vector3i.VerticalDirections.Length; i++)
			{
				_putBlockService.NotifyNeighborsOfStateChange(worldPosition + Vector3i.Directions[i], true);
			}
			for (int j = 0; j < Vector3i.HorizontalDirections.Length; j++)
			{
				NotifyWireNeighborsOfStateChange(worldPosition + Vector3i.HorizontalDirections[j]);
			}
			for (int k = 0; k < Vector3i.HorizontalDirections.Length; k++)
			{
				Vector3i pos = worldPosition + Vector3i.HorizontalDirections[k];
				Block block = _map.GetBlock(pos);
				if (block != null && block.IsNormalCube)
				{
					NotifyWireNeighborsOfStateChange(pos + Vector3i.Up);
				}
				else
				{
					NotifyWireNeighborsOfStateChange(pos + Vector3i.Down);
				}
			}
		}

		/// <summary>
		/// Returns an empty set when position is not a wire, or when the strength does not change.
		/// </summary>
		private HashSet<Vector3i> CalculateCurrentChanges(Vector3i position)
		{
			HashSet<Vector3i> changedPositions = new HashSet<Vector3i>();
			BlockData blockData = _map.GetBlockData(position);
			if (blockData.Id != Block.Id)
			{
				return changedPositions;
			}
			int oldStrength = Block.GetRedstoneStrength(blockData.Metadata);
			// Starts from the wire's own stored level, because the block at position is a wire.
			int strength = GetMaxCurrentStrength(position, 0);
			int indirectPowerLevel = _putBlockService.IsBlockIndirectlyGettingPowered(position);
			if (indirectPowerLevel > 0 && indirectPowerLevel > strength - 1)
			{
				strength = indirectPowerLevel;
			}
			int powerLevel = 0;
			// powerLevel folds in the strongest wire among the four side cells. Per side, it also
			// checks the cell above when the side is a full cube and the cell above this wire is
			// not, or the cell below when the side is not a full cube.
			for (int i = 0; i < Vector3i.HorizontalDirections.Length; i++)
			{
				Vector3i adjacentPos = position + Vector3i.HorizontalDirections[i];
				powerLevel = GetMaxCurrentStrength(adjacentPos, powerLevel);
				Block block = _map.GetBlock(adjacentPos);
				Block upBlock = _map.GetBlock(position + Vector3i.Up);
				if (block != null && block.IsNormalCube)
				{
					if (upBlock == null || !upBlock.IsNormalCube)
					{
						powerLevel = GetMaxCurrentStrength(adjacentPos + Vector3i.Up, powerLevel);
					}
				}
				else if (block == null || !block.IsNormalCube)
				{
					powerLevel = GetMaxCurrentStrength(adjacentPos + Vector3i.Down, powerLevel);
				}
			}
			// A stronger neighbor sets strength to its level minus one; otherwise the current
			// value decays by one. Example: own 3, neighbor 6 gives 5; own 5, neighbor 5 gives 4.
			if (powerLevel > strength)
			{
				strength = powerLevel - 1;
			}
			else if (strength > 0)
			{
				strength--;
			}
			else
			{
				strength = 0;
			}
			// Indirect power wins when it is at least the decayed value: indirect 4 against
			// strength 4 gives 4.
			if (indirectPowerLevel > strength - 1)
			{
				strength = indirectPowerLevel;
			}
			if (oldStrength != strength)
			{
				// A drop of exactly two snaps straight to 0: an old level of 5 computing 3 stores
				// 0.
				if (strength == MathU.Max(0, oldStrength - 2))
				{
					strength = 0;
				}
				byte data = (byte) (blockData.Metadata & (~oldStrength) | strength);
				_putBlockService.PutBlockData(Block.Id, data, position);
				// The set holds this cell and every non-empty neighbor in Directions, so
				// UpdateSurroundingRedstone notifies around each of them.
				changedPositions.Add(position);
				for (int j = 0; j < Vector3i.Directions.Length; j++)
				{
					Vector3i adjacentPos2 = position + Vector3i.Directions[j];
					if (!_map.GetBlockData(adjacentPos2).IsEmpty)
					{
						changedPositions.Add(adjacentPos2);
					}
				}
			}
			return changedPositions;
		}

		/// <summary>
		/// Returns the larger of strength and the stored level at position when that cell is a
		/// wire; any other block leaves strength unchanged, which lets callers fold several cells
		/// into one maximum.
		/// </summary>
		private int GetMaxCurrentStrength(Vector3i position, int strength)
		{
			BlockData blockData = _map.GetBlockData(position);
			if (blockData.Id == Block.Id)
			{
				return MathU.Max(Block.GetRedstoneStrength(blockData.Metadata), strength);
			}
			return strength;
		}

		/// <summary>
		/// Does nothing unless position holds a wire; otherwise it notifies the wire's own cell and
		/// every cell next to it.
		/// </summary>
		private void NotifyWireNeighborsOfStateChange(Vector3i position)
		{
			if (_map.GetBlockData(position).Id != Block.Id)
			{
				return;
			}
			_putBlockService.NotifyNeighborsOfStateChange(position, true);
			for (int i = 0; i < Vector3i.Directions.Length; i++)
			{
				_putBlockService.NotifyNeighborsOfStateChange(position + Vector3i.Directions[i], true);
			}
		}

		private void UpdateSurroundingRedstone(Vector3i position)
		{
			HashSet<Vector3i> changedPositions = CalculateCurrentChanges(position);
			foreach (Vector3i changedPos in changedPositions)
			{
				_putBlockService.NotifyNeighborsOfStateChange(changedPos, true);
			}
			changedPositions.Clear();
		}
	}
}
