/*
 * Furnace tile entity contract with burn and cook timers, a state-change event and an inventory
 * event. FurnaceState tags inventory events as item burning start (0), item burning finish or fuel
 * burning start.
 */
using System;
 
namespace Planet.Model.Singleplayer.TileEntity
{
    public enum FurnaceState
    {
        ItemBurningStart = 0,
        ItemBurningFinish,
        FuelBurningStart
    }
    
    public interface ISingleplayerFurnaceTileEntity : ISingleplayerTileEntityInventory
    {
        /// <summary>
        /// This event shares its name with the base interface's event but has a different delegate
        /// type, so an implementing class must provide both, at least one explicitly.
        /// </summary>
        event Action<ISingleplayerFurnaceTileEntity, FurnaceState> NotifyChangeInventoryTileEntity;
        event Action<ISingleplayerFurnaceTileEntity> NotifyChangeStateTileEntity;
        int CurrentItemBurnTime { get; }
        int FurnaceBurnTime { get; }
        int FurnaceCookTime { get; }
    }
}
