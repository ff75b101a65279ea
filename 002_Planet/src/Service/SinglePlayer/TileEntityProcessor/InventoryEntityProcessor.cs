/*
 * Forwards inventory changes of one open container tile entity as block-entity update events. Open
 * subscribes and copies the current inventory into the caller's message. Each later change sends a
 * new update whose type comes from the entity. Close and Release detach the handler and forget the
 * held entity.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;

namespace Planet.Service.Singleplayer.TileEntityProcessor
{
	public class InventoryEntityProcessor : ITileEntityProcessor
	{
		private readonly IProcessEventService _processEventService;
		private ISingleplayerTileEntityInventory _inventory;

		public InventoryEntityProcessor(IProcessEventService processEventService)
		{
			_processEventService = processEventService;
		}

		public IList<Zenjector.Interface.IReleasable> Release()
		{
			if (_inventory != null)
				Close(_inventory);
			return new List<Zenjector.Interface.IReleasable>();
		}

		public void Close(ISingleplayerTileEntity tileEntity)
		{
			// The held reference is cleared only on a match, but the handler is removed from any
			// inventory entity passed in.
			if (_inventory == tileEntity)
				_inventory = null;

			var inv = tileEntity as ISingleplayerTileEntityInventory;
			if (inv != null)
				inv.NotifyChangeInventoryTileEntity -= InventoryTileEntityOnNotifyChangeInventoryTileEntity;
		}

		public void Open(ISingleplayerTileEntity tileEntity, protocol.pBlockEntity pBlockEntity)
		{
			// A direct cast, so an entity without an inventory throws InvalidCastException before
			// subscribing.
			_inventory = (ISingleplayerTileEntityInventory)tileEntity;
			_inventory.NotifyChangeInventoryTileEntity += InventoryTileEntityOnNotifyChangeInventoryTileEntity;

			EventServiceFactory.SpecifyInventory(pBlockEntity, _inventory);
		}

		private void InventoryTileEntityOnNotifyChangeInventoryTileEntity(ISingleplayerTileEntityInventory entityInventory)
		{
			// The message type is read from the entity, not fixed as in the furnace and brewing
			// stand processors.
			var pBlockEntity = EventServiceFactory.CreateBlockEntityUpdatedEvent(entityInventory.Type, entityInventory.BlockPosition, entityInventory.ChunkPosition);
			EventServiceFactory.SpecifyInventory(pBlockEntity, entityInventory);

			// The furnace and brewing_stand parts are sent as new, empty messages next to the
			// inventory.
			pBlockEntity.furnace = new protocol.pFurnace();
			pBlockEntity.brewing_stand = new protocol.pBrewingStand();

			_processEventService.ProcessBlockEntityUpdatedEvent(pBlockEntity);
		}
	}
}
