namespace Planet.Enums
{
    /// <summary>
    /// Block and item ids the world generator, the servers and the controllers refer to.
    /// </summary>
    public static class BlockType
    {
        /// <summary>
        /// Names alias BlockTypes ids. A switch cannot use two names that share an id as separate
        /// cases.
        /// </summary>
        public const int Air = BlockTypes.AirId;
        public const int Stone = BlockTypes.StoneId;
        public const int Grass = BlockTypes.GrassId;
        public const int Dirt = BlockTypes.DirtId;
        public const int Bedrock = BlockTypes.BedrockId;
        public const int WaterStatic = BlockTypes.WaterStationaryId;
        public const int Sand = BlockTypes.SandId;
        public const int Gravel = BlockTypes.GravelId;
        public const int Wood = BlockTypes.LogId;
        public const int Leaves = BlockTypes.LeavesId;
        public const int TallGrass = BlockTypes.TallGrassId;
        public const int WOOL = BlockTypes.WoolId;
        public const int YellowFlower = BlockTypes.Yellowflower;
        /// <summary>
        /// RedFlower is the poppy id.
        /// </summary>
        public const int RedFlower = BlockTypes.PoppyId;
        public const int BLOCK_TNT = BlockTypes.TntId;
        public const int CraftingTable = BlockTypes.WorkbenchId;
        public const int Farmland = BlockTypes.FarmlandId;
        public const int Furnace = BlockTypes.FurnaceId;
        public const int WorkingFurnace = BlockTypes.ActiveFurnaceId;
        public const int BLOCK_SIGN_OAK = BlockTypes.StandingSignId;
        public const int BLOCK_WALLSIGN = BlockTypes.WallSignId;
        public const int IceSnow = BlockTypes.IceId;
        public const int Cactus = BlockTypes.CactusId;
        /// <summary>
        /// Stoneblock is the monster egg id.
        /// </summary>
        public const int Stoneblock = BlockTypes.MonsterEggId;
        public const int WoodenButton = BlockTypes.WoodenButtonId;
        /// <summary>
        /// These three names all hold the double plant id.
        /// </summary>
        public const int BLOCK_DOUBLE_FLOWER = BlockTypes.DoublePlantId;
        public const int BLOCK_LARGE_FLOWER = BlockTypes.DoublePlantId;
        public const int DoublePlant = BlockTypes.DoublePlantId;
        /// <summary>
        /// From here on the values are item ids from ItemIdsEnum, not block ids.
        /// </summary>
        public const int BUCKET = ItemIdsEnum.Bucket;
        public const int MILK_BUCKET = ItemIdsEnum.MilkBucket;
        /// <summary>
        /// Cast is the fishing rod id.
        /// </summary>
        public const int Cast = ItemIdsEnum.FishingRod;
        public const int INK_SAC = ItemIdsEnum.InkSac;
        public const int SHEARS = ItemIdsEnum.Shears;
    }
}
