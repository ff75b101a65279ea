/*
 * Activates the block through the put-block service whenever its own cell is powered. Power can
 * arrive after a neighbour change, or already be there when the block is placed.
 */
namespace Planet.Scripts.Model.Singleplayer.Map
{
	using JetBrains.Annotations;
	using Planet.Model.Singleplayer.Map;
	using Planet.Model.Singleplayer.TileEntity;
	using Planet.Model.Map;
	using Planet.Service.SinglePlayer;
	using Planet.Tools.Map;

	public class TntBlockDecorator : BlockDecorator
	{
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;

		public TntBlockDecorator(IMap map, [NotNull]ISingleplayerPutBlockService putBlockService)
		{
			_map = map;
			_putBlockService = putBlockService;
		}

		public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower, ISingleplayerTileEntity tileEntity = null)
		{
			var blockData = _map.GetBlockData(currentBlockPosition);
			if (blockData.Id != Block.Id)
				return;

			// canProvidePower and the metadata play no part here; only power at this cell decides,
			// so every powered neighbour change activates again.
			if (!_putBlockService.IsBlockPowered(currentBlockPosition))
				return;

			_putBlockService.ActivateBlock(Block, currentBlockPosition, blockData);
		}

		public override void OnPutBlock(Vector3i worldPosition)
		{
			// Placing the block on an already powered cell triggers activation right away.
			if (!_putBlockService.IsBlockPowered(worldPosition))
				return;

			_putBlockService.ActivateBlock(Block, worldPosition, _map.GetBlockData(worldPosition));
		}
	}
}
