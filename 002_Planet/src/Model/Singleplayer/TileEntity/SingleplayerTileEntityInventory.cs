/*
 * Abstract base that adds indexed slot access, AddItemStack and an inventory-change event to tile
 * entities. DoNotifyUpdateTileEntity ignores its argument and always passes this instance to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Map.Item;

namespace Planet.Model.Singleplayer.TileEntity
{
    public abstract class SingleplayerTileEntityInventory : SingleplayerTileEntity, ISingleplayerTileEntityInventory
    {
        public event Action<ISingleplayerTileEntityInventory> NotifyChangeInventoryTileEntity; 

        public abstract ItemStack this[int index] { get; set; }
        public abstract List<int> AddItemStack(ItemStack itemStack, byte count);

        protected void DoNotifyUpdateTileEntity(ISingleplayerTileEntity entity) =>
             NotifyChangeInventoryTileEntity?.Invoke(this);
    }
}
