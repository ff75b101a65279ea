using Planet.Enums;

namespace Planet.Model.Map.Block
{
    /// <summary>
    /// Block ids the controllers, path finder and AI compare block ids against. The classic
    /// blocks keep their classic ids; the private chest (above 240, the rent-exempt block) is the
    /// server's own. The survival controller opens the six block entities its window lookup
    /// (GetTileEntityTypeByBlockId) knows: chest, furnace, burning furnace, brewing stand,
    /// dropper and dispenser.
    /// </summary>
    public enum BlockId : byte
    {
        Air = BlockTypes.AirId,
        Water = BlockTypes.WaterId,
        StillWater = BlockTypes.WaterStationaryId,
        Dispenser = BlockTypes.DispenserId,
        Workbench = BlockTypes.WorkbenchId,
        FurnaceOff = BlockTypes.FurnaceId,
        WoodenDoor = BlockTypes.WoodDoorId,
        Portal = BlockTypes.PortalId,
        PrivateChest = BlockTypes.PrivateChestId,
        ChestAllocator = BlockTypes.ChestId,
        ChestAlwaysOpen = BlockTypes.DropperId,
        BlastFurnaceOff = BlockTypes.ActiveFurnaceId,
        SmokerOff = BlockTypes.BrewingStandId,
    }
}
