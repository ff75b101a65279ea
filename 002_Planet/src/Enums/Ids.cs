namespace Planet.Enums
{
    /// <summary>
    /// Block ids that liquids and redstone blocks look for.
    /// </summary>
    public static class Ids
    {
        public const int Air = 0;
        public const int Tallgrass = 31;
        public const int DandelionFlower = 37;
        public const int BlueFlower = 38;
        public const int RedFlower = 38;
        public const int BrownMushroomFlower = 39;
        public const int TorchWet = 50;
        public const int cropsWheat = 59;
        public const int Tilled = 60;
        public const int RedstoneOreLight = 74;
        public const int RedstoneTorchOff = 75;
        public const int RedstoneTorchOn = 76;
        public const int TorchWet1 = 76;
        public const int Snow = 78;
        public const int Sugar = 83;
        public const int LilyPad = 111;
        public const int Flowers = 175;
        public const int Error = 255;
    }
}
