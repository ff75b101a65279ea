namespace Planet.Enums
{
    /// <summary>
    /// Block and item ids the world generator, the servers and the controllers refer to.
    /// </summary>
    public static class BlockType
    {
        public const int Air = 0;
        public const int Stone = 1;
        public const int Grass = 2;
        public const int Dirt = 3;
        public const int Bedrock = 7;
        public const int WaterStatic = 9;
        public const int Sand = 12;
        public const int Gravel = 13;
        public const int Wood = 17;
        public const int Leaves = 18;
        public const int TallGrass = 31;
        public const int WOOL = 35;
        public const int YellowFlower = 37;
        public const int RedFlower = 38;
        public const int BLOCK_TNT = 46;
        public const int CraftingTable = 58;
        public const int Farmland = 60;
        public const int Furnace = 61;
        public const int WorkingFurnace = 62;
        public const int BLOCK_SIGN_OAK = 63;
        public const int BLOCK_WALLSIGN = 68;
        public const int IceSnow = 79;
        public const int Cactus = 81;
        public const int Stoneblock = 97;
        public const int WoodenButton = 143;
        public const int BLOCK_DOUBLE_FLOWER = 175;
        public const int BLOCK_LARGE_FLOWER = 175;
        public const int DoublePlant = 175;
        public const int BUCKET = 325;
        public const int MILK_BUCKET = 335;
        public const int Cast = 346;
        public const int INK_SAC = 351;
        public const int SHEARS = 359;
    }
}
