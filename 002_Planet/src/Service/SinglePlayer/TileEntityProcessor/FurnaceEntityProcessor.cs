/*
 * Reports one open furnace tile entity to the event pipeline. Open writes the current furnace
 * process into the caller's block-entity message and subscribes to two events. A state change
 * sends a full snapshot of inventory and process. An inventory change carrying a FurnaceState
 * sends a narrower update that starts or stops the item timer or starts the fuel timer. Close
 * detaches both handlers, and Release closes whatever is still held.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.Tools;

namespace Planet.Service.Singleplayer.TileEntityProcessor
{
	public class FurnaceEntityProcessor : ITileEntityProcessor
	{
		private readonly IProcessEventService _processEventService;
		private readonly IToolsService _toolsService;

		/// <summary>
		/// The furnace opened last, or null after it is closed.
		/// </summary>
		private ISingleplayerFurnaceTileEntity _furnaceTileEntity;

		public FurnaceEntityProcessor(IToolsService toolsService, IProcessEventService processEventService)
		{
			_toolsService = toolsService;
			_processEventService = processEventService;
		}

		public System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release()
		{
			if (_furnaceTileEntity != null)
				Close(_furnaceTileEntity);
			return new System.Collections.Generic.List<Zenjector.Interface.IReleasable>();
		}

		public void Close(ISingleplayerTileEntity tileEntity)
		{
			// Only a matching held reference is cleared, but both handlers are removed from any
			// furnace passed in. Removing a delegate that was never added does nothing in C#.
			if (tileEntity == _furnaceTileEntity)
				_furnaceTileEntity = null;

			var furnace = tileEntity as ISingleplayerFurnaceTileEntity;
			if (furnace != null)
			{
				furnace.NotifyChangeStateTileEntity -= FurnaceTileEntityOnNotifyChangeStateTileEntity;
				furnace.NotifyChangeInventoryTileEntity -= FurnaceTileEntityOnNotifyChangeInventoryTileEntity;
			}
		}

		public void Open(ISingleplayerTileEntity tileEntity, protocol.pBlockEntity pBlockEntity)
		{
			// A direct cast, so a tile entity of another type throws InvalidCastException here.
			// The process is written before the handlers are attached.
			_furnaceTileEntity = (ISingleplayerFurnaceTileEntity)tileEntity;
			EventServiceFactory.SpecifyFurnaceProcess(pBlockEntity, _furnaceTileEntity, _toolsService.TimeController.Ticks);
			_furnaceTileEntity.NotifyChangeStateTileEntity += FurnaceTileEntityOnNotifyChangeStateTileEntity;
			_furnaceTileEntity.NotifyChangeInventoryTileEntity += FurnaceTileEntityOnNotifyChangeInventoryTileEntity;
		}

		private void FurnaceTileEntityOnNotifyChangeInventoryTileEntity(ISingleplayerFurnaceTileEntity entity, FurnaceState furnaceState)
		{
			// Converts every slot in order, but the messages below use only indices 0 to 2. An
			// inventory with fewer than three slots therefore fails with
			// ArgumentOutOfRangeException from the list indexer.
			var items = new List<protocol.pItemStack>();

			for (int i = 0; i < entity.Inventory.Length; i++)
				items.Add(EventServiceFactory.CreatePItemStack(entity.Inventory[i]));
			switch (furnaceState)
			{
				// The item timer runs a fixed 200 ticks from now: at tick 1000 it starts at 1000
				// and ends at 1200.
				case FurnaceState.ItemBurningStart:
					_processEventService.ProcessBlockEntityUpdatedEvent(new protocol.pBlockEntity
					{
						block_index = Model.Network.Protobuf.Elements.TDLBlockParser.PackPos(entity.BlockPosition),
						chunk_position = new protocol.pChunkPosition
						{
							x = entity.ChunkPosition.X,
							z = entity.ChunkPosition.Z
						},
						type = protocol.pBlockEntityType.FURNACE,
						furnace = new protocol.pFurnace
						{
							item_burning_timer = new protocol.pTimer
							{
								is_active = true,
								start_time = _toolsService.TimeController.Ticks,
								end_time = _toolsService.TimeController.Ticks + 200
							}
						},
						inventory = new protocol.pInventory
						{
							item_stacks = {
								items[0],
								items[1],
								items[2]
							}
						}
					});
					break;

				// Only is_active = false is set here; no start or end time is sent when item
				// burning finishes.
				case FurnaceState.ItemBurningFinish:
					_processEventService.ProcessBlockEntityUpdatedEvent(new protocol.pBlockEntity
					{
						block_index =Model.Network.Protobuf.Elements.TDLBlockParser.PackPos(entity.BlockPosition),
						chunk_position = new protocol.pChunkPosition
						{
							x = entity.ChunkPosition.X,
							z = entity.ChunkPosition.Z
						},
						type = protocol.pBlockEntityType.FURNACE,
						furnace = new protocol.pFurnace
						{
							item_burning_timer = new protocol.pTimer
							{
								is_active = false
							}
						},
						inventory = new protocol.pInventory
						{
							item_stacks = {
								items[0],
								items[1],
								items[2]
							}
						}
					});
					break;

				// The fuel timer ends FurnaceBurnTime ticks from now, using the entity's value at
				// the moment the event fires.
				case FurnaceState.FuelBurningStart:
					_processEventService.ProcessBlockEntityUpdatedEvent(new protocol.pBlockEntity
					{
						block_index = Model.Network.Protobuf.Elements.TDLBlockParser.PackPos(entity.BlockPosition),
						chunk_position = new protocol.pChunkPosition
						{
							x = entity.ChunkPosition.X,
							z = entity.ChunkPosition.Z
						},
						type = protocol.pBlockEntityType.FURNACE,
						furnace = new protocol.pFurnace
						{
							fuel_burning_timer = new protocol.pTimer
							{
								is_active = true,
								start_time = _toolsService.TimeController.Ticks,
								end_time = _toolsService.TimeController.Ticks + entity.FurnaceBurnTime
							}
						},
						inventory = new protocol.pInventory
						{
							item_stacks = {
								items[0],
								items[1],
								items[2]
							}
						}
					});
					break;

				// Any state other than the three handled ones throws, and the exception is raised
				// inside the entity's event invocation.
				default:
					throw new ArgumentOutOfRangeException("furnaceState", furnaceState, null);
			}
		}

		/// <summary>
		/// Sends the whole furnace process at the current tick together with the inventory, rather
		/// than a single timer.
		/// </summary>
		private void FurnaceTileEntityOnNotifyChangeStateTileEntity(ISingleplayerFurnaceTileEntity entity)
		{
			var pBlockEntity = EventServiceFactory.CreateBlockEntityUpdatedEvent(protocol.pBlockEntityType.FURNACE, entity.BlockPosition, entity.ChunkPosition);
			EventServiceFactory.SpecifyInventory(pBlockEntity, entity);
			EventServiceFactory.SpecifyFurnaceProcess(pBlockEntity, entity, _toolsService.TimeController.Ticks);
			_processEventService.ProcessBlockEntityUpdatedEvent(pBlockEntity);
		}
	}
}
