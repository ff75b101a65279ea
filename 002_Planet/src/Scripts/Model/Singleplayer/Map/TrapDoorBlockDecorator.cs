/*
 * Keeps a trap door's open flag in step with power at its cell. A neighbour change activates it
 * when bit 4 of the metadata disagrees with the power state. Placing it on a powered cell
 * activates it immediately.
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

	public class TrapDoorBlockDecorator : BlockDecorator
	{
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public TrapDoorBlockDecorator(IMap map, [NotNull] ISingleplayerPutBlockService putBlockService)
		{
			_map = map;
			_putBlockService = putBlockService;
		}

		public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower,
			ISingleplayerTileEntity tileEntity = null)
		{
			var blockData = _map.GetBlockData(currentBlockPosition);
			if (blockData.Id != Block.Id)
				return;

			var isPowered = _putBlockService.IsBlockPowered(currentBlockPosition);
			// Nothing happens unless power is present or the neighbour can provide it. A door
			// whose bit 4 already matches isPowered is left as is.
			if (!(isPowered || canProvidePower) ||
				(blockData.Metadata & 4) == 4 == isPowered)
				return;

			_putBlockService.ActivateBlock(Block, currentBlockPosition, blockData);
		}

		public override void OnPutBlock(Vector3i worldPosition)
		{
			// Only a powered cell triggers activation at placement time.
			if (!_putBlockService.IsBlockPowered(worldPosition))
				return;

			_putBlockService.ActivateBlock(Block, worldPosition, _map.GetBlockData(worldPosition));
		}
	}
}
