/*
 * Keeps tripwire string in step with the hooks at its ends. Placing, breaking, collision, shearing
 * and data updates on a string cell all call NotifyHook. NotifyHook uses SearchTripwireHooks to
 * find hooks along the horizontal lines through the cell and passes a metadata value to each
 * hook's UpdateBlockData. Collision toggles bit 1 of the string's data, and shearing a string with
 * bit 4 set adds bit 8.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
	public class TripwireBlockDecorator : BlockDecorator
	{
		private const int MaxDistanceToHooks = 42;
		private const int TripwireHookId = 131;
		private const int TripwireBlockId = 132;
		private const int ShearsItemId = 359;
		private const int IsTripped = 4;
		private const int HasBeenHarvested = 8;
		private readonly IBlockDecoratorSet _blockSet;
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public TripwireBlockDecorator(IMap map, ISingleplayerPutBlockService putBlockService, IBlockDecoratorSet blockSet)
		{
			_map = map;
			_putBlockService = putBlockService;
			_blockSet = blockSet;
		}

		public override List<pItemStack> HarvestBlock(Vector3i position, byte blockMetadata, int itemId)
		{
			// Bit 4 is the bit TripwireHookDecorator sets on strings of a connected line; shears
			// on such a string add bit 8, which a hook's UpdateBlockData reads as disarmed. The
			// normal harvest result is returned either way.
			bool isTripped = (blockMetadata & IsTripped) == IsTripped;
			if (itemId == ShearsItemId & isTripped)
			{
				var metadata = (byte) (blockMetadata | HasBeenHarvested);
				_putBlockService.PutBlockData(Block.Id, metadata, position);
				NotifyHook(position, metadata);
			}
			return base.HarvestBlock(position, blockMetadata, itemId);
		}

		public override void OnBreakBlock(Vector3i position, byte metadata = 0)
		{
			NotifyHook(position, metadata);
		}

		public override void OnEntityCollidedWithBlock(Vector3i position, bool isCollided)
		{
			UpdateCollideState(position, isCollided);
		}

		public override void OnPutBlock(Vector3i worldPosition)
		{
			// A newly placed string passes metadata 0, so hooks recompute without being disarmed.
			NotifyHook(worldPosition, 0);
		}

		public override void UpdateBlockData(Vector3i position, byte metadata = 0)
		{
			NotifyHook(position, metadata);
		}

		private void NotifyHook(Vector3i position, byte metadata = 0)
		{
			List<Vector3i> attachedTripwires = SearchTripwireHooks(position);
			for (int j = 0; j < attachedTripwires.Count; j++)
			{
				Vector3i tripwirePos = attachedTripwires[j];
				_blockSet[TripwireHookId].UpdateBlockData(tripwirePos, metadata);
			}
			attachedTripwires.Clear();
		}

		/// <summary>
		/// Walks up to 41 cells along each horizontal direction over consecutive string cells. The
		/// first hook found counts only if its own direction equals the walk direction, and any
		/// other block ends that walk.
		/// </summary>
		private List<Vector3i> SearchTripwireHooks(Vector3i position)
		{
			var tripwireHooks = new List<Vector3i>();
			for (int i = 0; i < Vector3i.HorizontalDirections.Length; i++)
			{
				for (int j = 1; j < MaxDistanceToHooks; j++)
				{
					Vector3i posToAdd = position + Vector3i.HorizontalDirections[i] * j;
					BlockData hookBlockData = _map.GetBlockData(posToAdd);
					if (hookBlockData.Id == TripwireHookId)
					{
						if (_map.GetBlock(posToAdd).GetDirection(hookBlockData.Metadata) != Vector3i.HorizontalDirections[i])
						{
							break;
						}
						tripwireHooks.Add(posToAdd);
						break;
					}
					if (hookBlockData.Id != TripwireBlockId)
					{
						break;
					}
				}
			}
			return tripwireHooks;
		}

		private void UpdateCollideState(Vector3i position, bool isCollided)
		{
			BlockData blockData = _map.GetBlockData(position);
			// Bit 1 records collision; a string with the harvested bit set never changes it.
			bool wasCollided = (blockData.Metadata & 1) == 1;
			if ((blockData.Metadata & HasBeenHarvested) != HasBeenHarvested
			    && isCollided != wasCollided)
			{
				blockData.Data = (byte) (blockData.Data ^ 1);
			}
			// Writes the data and notifies hooks only when the local copy's metadata now differs
			// from the map's.
			if (_map.GetBlockData(position).Metadata == blockData.Metadata)
			{
				return;
			}
			_putBlockService.PutBlockData(blockData.Id, blockData.Data, position);
			NotifyHook(position);
		}
	}
}
