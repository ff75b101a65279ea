/*
 * Tile entity contract with an indexable ItemStack inventory, an AddItemStack method that returns
 * a List<int>, and a change event that passes the tile entity itself.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Map.Item;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ISingleplayerTileEntityInventory : ISingleplayerTileEntity
    {
        event Action<ISingleplayerTileEntityInventory> NotifyChangeInventoryTileEntity;

        ItemStack this[int index] { get; set; }
        List<int> AddItemStack(ItemStack itemStack, byte count);
    }
}
