/*
 * Keeps a door block in step with power. When a neighbour changes, it toggles the door through the
 * put-block service if the power state and bit 4 of the metadata disagree. Power counts if it
 * reaches either the door's own cell or the cell one step above or below.
 */
namespace Planet.Scripts.Model.Singleplayer.Map
{
	using JetBrains.Annotations;
	using Planet.Model.Map.Block;
	using Planet.Model.Singleplayer.Map;
	using Planet.Model.Singleplayer.TileEntity;
	using Planet.Model.Map;
	using Planet.Service.SinglePlayer;
	using Planet.Tools.Map;

	public class DoorBlockDecorator : BlockDecorator
	{
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public DoorBlockDecorator(IMap map, [NotNull]ISingleplayerPutBlockService putBlockService)
		{
			_map = map;
			_putBlockService = putBlockService;
		}

		public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower, ISingleplayerTileEntity tileEntity = null)
		{
			var blockData = _map.GetBlockData(currentBlockPosition);
			// The call is ignored when the cell now holds a different block id.
			if (blockData.Id != Block.Id)
				return;

			var isPowered = IsBlockPowered(currentBlockPosition);
			// Returns when nothing powers the door and the neighbour cannot provide power. It also
			// returns when bit 4 already equals the power state, so a powered door with bit 4 set
			// is left as is and only a mismatch activates it.
			if (!(isPowered || canProvidePower) ||
				(blockData.Metadata & 4) == 4 == isPowered)
				return;

			_putBlockService.ActivateBlock(Block, currentBlockPosition, blockData);
		}

		private bool IsBlockPowered(Vector3i worldPosition)
		{
			var blockData = _map.GetBlockData(worldPosition);

			// Bit 8 of Data picks the second cell to check: set means one cell down, clear means
			// one cell up.
			var isLowerPart = (blockData.Data & 8) == 8;
			var otherPartPosition = worldPosition + (isLowerPart ? Vector3i.Down : Vector3i.Up);

			return _putBlockService.IsBlockPowered(worldPosition) || 
				_putBlockService.IsBlockPowered(otherPartPosition);
		}
	}
}
