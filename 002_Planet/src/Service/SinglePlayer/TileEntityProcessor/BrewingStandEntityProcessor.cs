/*
 * Mirrors an open brewing stand tile entity into block-entity events. Open writes the current
 * brewing process into the caller's message and subscribes to inventory changes. Each change
 * rebuilds a full block-entity update, re-puts the stand's block with a data byte built from its
 * bottle slots, and sends both events. Close and Release remove the subscription and forget the
 * held entity.
 */
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.Tools;

namespace Planet.Service.Singleplayer.TileEntityProcessor
{
	public class BrewingStandEntityProcessor : ITileEntityProcessor
	{
		private readonly IProcessEventService _processEventService;
		private readonly IToolsService _toolsService;

		/// <summary>
		/// The stand opened last, or null after it is closed; only one is tracked at a time.
		/// </summary>
		private ISingleplayerBrewingStandTileEntity _brewingStandTileEntity;

		public BrewingStandEntityProcessor(IProcessEventService processEventService, IToolsService toolsService)
		{
			_processEventService = processEventService;
			_toolsService = toolsService;
		}

		public System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release()
		{
			if (_brewingStandTileEntity != null)
				Close(_brewingStandTileEntity);
			return new System.Collections.Generic.List<Zenjector.Interface.IReleasable>();
		}

		public void Close(ISingleplayerTileEntity tileEntity)
		{
			// The field is cleared only when the closed entity is the held one, but the handler is
			// removed from whatever brewing stand is passed in.
			if (tileEntity == _brewingStandTileEntity)
				_brewingStandTileEntity = null;
			var brewingStand = tileEntity as ISingleplayerBrewingStandTileEntity;
			if (brewingStand != null)
				brewingStand.NotifyChangeInventoryTileEntity -= BrewingStandTileEntityOnNotifyChangeInventoryTileEntity;
		}

		public void Open(ISingleplayerTileEntity tileEntity, protocol.pBlockEntity pBlockEntity)
		{
			// A direct cast, so a tile entity of another type throws InvalidCastException here
			// before anything is subscribed.
			_brewingStandTileEntity = (ISingleplayerBrewingStandTileEntity)tileEntity;
			EventServiceFactory.SpecifyBrewingProcess(pBlockEntity, _brewingStandTileEntity, _toolsService.TimeController.Ticks);
			_brewingStandTileEntity.NotifyChangeInventoryTileEntity += BrewingStandTileEntityOnNotifyChangeInventoryTileEntity;
		}

		private void BrewingStandTileEntityOnNotifyChangeInventoryTileEntity(ISingleplayerTileEntityInventory singleplayerTileEntityInventory)
		{
			var entity = (ISingleplayerBrewingStandTileEntity)singleplayerTileEntityInventory;
			var pBlockEntity = EventServiceFactory.CreateBlockEntityUpdatedEvent(protocol.pBlockEntityType.BREWING_STAND, entity.BlockPosition, entity.ChunkPosition);
			EventServiceFactory.SpecifyBrewingProcess(pBlockEntity, entity, _toolsService.TimeController.Ticks);
			EventServiceFactory.SpecifyInventory(pBlockEntity, entity);
			byte data = 0;
			// Packs slots 1 to 3 into the low three bits, with slot 1 highest. Each pass shifts
			// left and sets bit 0 when the slot holds something. With slots 1 and 3 filled, the
			// passes give 1, 10 and 101, so data is 5.
			for (int i = 1; i < 4; i++)
			{
				data <<= 1;
				if (!entity.Inventory[i].IsEmpty)
					data = (byte)(data ^ 1);
			}
			var b = new Model.Map.Block.BlockInfo
			{
				BlockData = data,
				blockType = 117,
				chunkX = (short)entity.ChunkPosition.X,
				chunkZ = (short)entity.ChunkPosition.Z,
				x = (short)entity.BlockPosition.X,
				y = (short)entity.BlockPosition.Y,
				z = (short)entity.BlockPosition.Z
			};
			// The block put is sent before the block-entity update built above.
			_processEventService.ProcessPutBlockEvent(b, 0L);
			_processEventService.ProcessBlockEntityUpdatedEvent(pBlockEntity);
		}
	}
}
