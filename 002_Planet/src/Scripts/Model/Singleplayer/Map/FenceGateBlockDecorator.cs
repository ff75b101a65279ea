/*
 * Keeps a fence gate in step with power at its own cell. A neighbour change toggles it through the
 * put-block service when power and metadata bit 4 disagree. Placing it on a powered cell activates
 * it at once.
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

	public class FenceGateBlockDecorator : BlockDecorator
	{
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public FenceGateBlockDecorator(IMap map, [NotNull]ISingleplayerPutBlockService putBlockService)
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
			// Acts only if the gate is powered or the neighbour can provide power. It also
			// requires bit 4 of the metadata to differ from the current power state, for example
			// unpowered with bit 4 set.
			if (!(isPowered || canProvidePower) ||
				(blockData.Metadata & 4) == 4 == isPowered)
				return;

			_putBlockService.ActivateBlock(Block, currentBlockPosition, blockData);
		}

		public override void OnPutBlock(Vector3i worldPosition)
		{
			// A gate placed on an unpowered cell is left untouched.
			if (!_putBlockService.IsBlockPowered(worldPosition))
				return;

			_putBlockService.ActivateBlock(Block, worldPosition, _map.GetBlockData(worldPosition));
		}
	}
}
