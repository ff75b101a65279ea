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
        Air = 0,
        Water = 8,
        StillWater = 9,
        Dispenser = 23,
        Workbench = 58,
        FurnaceOff = 61,
        WoodenDoor = 64,
        Portal = 90,
        PrivateChest = 241,
        ChestAllocator = 242,
        ChestAlwaysOpen = 243,
        BlastFurnaceOff = 244,
        SmokerOff = 245,
    }
}
