using Planet.Enums;

namespace Planet.Model.Map.Block
{
    /// <summary>
    /// Block ids the controllers, path finder and AI compare block ids against. The classic
    /// blocks keep their classic ids; the ids above 240 (the rent-exempt block) are the server's
    /// own blocks: the private chest, and chests and furnaces this client draws as unknown
    /// blocks but still opens like the tile entities they are.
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
        ChestAlwaysOpen = BlockTypes.ChestAlwaysOpenId,
        BlastFurnaceOff = BlockTypes.BlastFurnaceOffId,
        SmokerOff = BlockTypes.SmokerOffId,
    }
}
