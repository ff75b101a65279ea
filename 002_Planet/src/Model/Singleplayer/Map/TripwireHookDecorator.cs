/*
 * Drives a tripwire hook. It scans the string line in front of it and decides whether an opposite
 * hook closes the line and whether any string cell is collided. It then writes bit 4 (connected)
 * and bit 8 (tripped) on itself and bit 4 on every string cell it passed. String changes reach it
 * through UpdateBlockData. Tripping with no partner hook schedules a tick, and UpdateTick reruns
 * the same state update. Neighbors are notified through the put-block service only when the
 * tripped bit changes.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
	public class TripwireHookDecorator : BlockDecorator, IBlockDynamic
	{
		private readonly IBlockDecoratorSet _blockDecoratorSet;
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;
		private readonly ITickBlocksService _tickBlocksService;

		private const int MaxDistanceBetweenHooks = 42;
		private const int TripwireBlockId = 132;
		private const int IsConnected = 4;
		private const int IsTripped = 8;

		public TripwireHookDecorator(IMap map, ISingleplayerPutBlockService putBlockService, ITickBlocksService tickBlocksService, IBlockDecoratorSet blockDecoratorSet)
		{
			_map = map;
			_putBlockService = putBlockService;
			_tickBlocksService = tickBlocksService;
			_blockDecoratorSet = blockDecoratorSet;
		}

		public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
		{
			// Removes itself from ticking, then reruns UpdateState. After a tick scheduled because
			// the partner hook was lost, both bits are set, so the final branch of UpdateState
			// clears them. Always returns an empty list.
			_tickBlocksService.RemoveBlockWithTick(pos, false);
			UpdateState(pos);
			return new List<Vector3i>();
		}

		public override pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
		{
			if (direction == Vector3i.Up || direction == Vector3i.Down)
			{
				return null;
			}
			// The hook sits at position plus direction; it drops only if its facing direction
			// points back at the removed block, and removals above or below never drop it.
			Vector3i tripwireHookPosition = position + direction;
			BlockData tripwireHookBlockData = map.GetBlockData(tripwireHookPosition);
			Block tripwireHooktripwireHookBlock = map.GetBlock(tripwireHookBlockData.Id);
			bool hookIsAttached = tripwireHookPosition + tripwireHooktripwireHookBlock.GetDirection(tripwireHookBlockData.Metadata) == position;
			pItemStack stack = GetDropBlocks(0).FirstOrDefault();
			if (stack == null)
			{
				SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
			}
			if (!hookIsAttached)
			{
				return null;
			}
			return stack;
		}

		public override void OnBreakBlock(Vector3i position, byte metadata = 0)
		{
			NotifyTripwire(position, metadata);
			// A hook broken while tripped (bit 8) also notifies around itself and around the cell
			// in its facing direction.
			if ((metadata & 8) == 8)
			{
				NotifyNeighbors(position, metadata);
			}
		}

		public override void OnPutBlock(Vector3i worldPosition)
		{
			NotifyTripwire(worldPosition);
		}

		public override void UpdateBlockData(Vector3i position, byte metadata = 0)
		{
			// Bit 8 in the string metadata passed by TripwireBlockDecorator is the string's
			// harvested bit, so a sheared string disarms the hook.
			bool disarmed = (metadata & IsTripped) == IsTripped;
			UpdateState(position, disarmed);
		}

		private void NotifyNeighbors(Vector3i position, byte metadata)
		{
			_putBlockService.NotifyNeighborsOfStateChange(position, true);
			_putBlockService.NotifyNeighborsOfStateChange(position + Block.GetDirection(metadata), true);
		}

		private void NotifyTripwire(Vector3i position, byte metadata)
		{
			// The string belonging to this hook lies one step opposite its facing direction.
			Vector3i attachedTripwirePos = position + Block.GetDirection(metadata).Inverse();
			if (_map.GetBlockData(attachedTripwirePos).Id == TripwireBlockId)
			{
				_blockDecoratorSet[TripwireBlockId].UpdateBlockData(attachedTripwirePos);
			}
		}

		private void NotifyTripwire(Vector3i position)
		{
			byte metadata = _map.GetBlockData(position).Metadata;
			NotifyTripwire(position, metadata);
		}

		private void SetNewBlockData(Vector3i position, byte newMetadata)
		{
			// Neighbors are notified only when bit 8 differs between the stored and the new
			// metadata.
			bool notifyNeighbors = ((_map.GetBlockData(position).Metadata ^ newMetadata) & IsTripped) == IsTripped;
			_putBlockService.PutBlockData(Block.Id, newMetadata, position);
			if (notifyNeighbors)
			{
				NotifyNeighbors(position, newMetadata);
			}
		}

		private void UpdateAttachedTripwiresState(IList<Vector3i> attachedTripwires, bool shouldBeConnected)
		{
			for (int i = 0; i < attachedTripwires.Count; i++)
			{
				Vector3i attachedPoint = attachedTripwires[i];
				byte metadata = _map.GetBlockData(attachedPoint).Metadata;
				if (shouldBeConnected)
				{
					metadata = (byte) (metadata | 4);
				}
				else
				{
					// -5 masks off bit 4; the -9 masks in UpdateState clear bit 8 the same way.
					metadata = (byte) (metadata & -5);
				}
				_putBlockService.PutBlockData(TripwireBlockId, metadata, attachedPoint);
			}
			attachedTripwires.Clear();
		}

		private void UpdateState(Vector3i position, bool disarmed = false)
		{
			var attachedStrings = new List<Vector3i>();
			byte hookMetadata = _map.GetBlockData(position).Metadata;
			byte newMetadata = hookMetadata;
			CardinalDirections direction = Block.GetDirection(hookMetadata).Inverse();
			bool hasAnotherHook = false;
			bool hasString = false;
			// Walks away from the facing direction for up to 41 cells, collecting consecutive
			// string cells. The first other block ends the walk and counts as a partner only if it
			// is a hook with the walk's direction.
			for (int k = 1; k < MaxDistanceBetweenHooks; k++)
			{
				Vector3i attachedStringPos = position + (Vector3i) direction * k;
				BlockData attachedPointBlockData = _map.GetBlockData(attachedStringPos);
				if (attachedPointBlockData.Id == TripwireBlockId)
				{
					attachedStrings.Add(attachedStringPos);
					// Bit 1 is the collision bit that TripwireBlockDecorator sets.
					if ((attachedPointBlockData.Metadata & 1) == 1)
					{
						hasString = true;
					}
				}
				else
				{
					hasAnotherHook = attachedPointBlockData.Id == Block.Id && Block.GetDirection(attachedPointBlockData.Metadata) == direction;
					break;
				}
			}
			// Disarmed clears both bits. With a partner, the hook is connected, and it is tripped
			// exactly when some string is collided. Without one, a hook that was connected but not
			// tripped becomes tripped and schedules a tick; every other case clears both bits.
			if (disarmed)
			{
				newMetadata = (byte) (newMetadata & -9);
				newMetadata = (byte) (newMetadata & -5);
			}
			else if (hasAnotherHook)
			{
				newMetadata |= IsConnected;
				if (hasString)
				{
					newMetadata |= IsTripped;
				}
				else
				{
					newMetadata = (byte) (newMetadata & -9);
				}
			}
			else if ((hookMetadata & IsConnected) == IsConnected && (hookMetadata & IsTripped) == 0)
			{
				newMetadata |= IsTripped;
				_tickBlocksService.AddBlockWithTick(position, Block.Id);
			}
			else
			{
				newMetadata = (byte) (newMetadata & -9);
				newMetadata = (byte) (newMetadata & -5);
			}
			bool shouldBeConnected = (newMetadata & IsConnected) == IsConnected;
			// String cells take the hook's new connected bit; the hook is written last and
			// notifies neighbors if its tripped bit changed.
			UpdateAttachedTripwiresState(attachedStrings, shouldBeConnected);
			SetNewBlockData(position, newMetadata);
		}
	}
}
