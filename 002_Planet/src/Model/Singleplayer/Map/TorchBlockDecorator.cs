/*
 * Decides whether a torch drops when a nearby block is removed, by checking that the removed block
 * is the one the torch's metadata says it rests on.
 */
using System.Linq;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
	public class TorchBlockDecorator : BlockDecorator
	{
		public override pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
		{
			// A torch directly below the removed block never drops.
			if (direction == Vector3i.Down)
			{
				return null;
			}
			// position is the removed block and direction leads from it to the torch.
			Vector3i torchPosition = position + direction;
			var possibleSupportPosition = torchPosition;
			var torchBlock = map.GetBlockData(torchPosition);

			// Metadata 1 to 5 shift the candidate support one step from the torch; any other value
			// leaves it on the torch itself, which cannot equal the removed position, so nothing
			// drops.
			switch (torchBlock.Metadata)
			{
				case 1:
					possibleSupportPosition += CardinalDirections.West;
					break;
				case 2:
					possibleSupportPosition += CardinalDirections.East;
					break;
				case 4:
					possibleSupportPosition += CardinalDirections.North;
					break;
				case 3:
					possibleSupportPosition += CardinalDirections.South;
					break;
				case 5:
					possibleSupportPosition += CardinalDirections.Bottom;
					break;
			}

			bool isBlockSupported = possibleSupportPosition == position;
			pItemStack stack = GetDropBlocks(0).FirstOrDefault();
			if (stack == null)
			{
				SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
			}
			if (!isBlockSupported)
			{
				return null;
			}
			return stack;
		}
	}
}
