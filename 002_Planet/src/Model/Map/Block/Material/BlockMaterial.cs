namespace Planet.Model.Map.Block.Material
{
    /// <summary>
    /// What a block is made of: whether it is solid or liquid, lets light and sight through,
    /// burns, can be replaced by a placed block and needs a tool to be harvested. Blocks share
    /// the instances below and compare them by reference.
    /// </summary>
    public class BlockMaterial
    {
        public static readonly BlockMaterial Air = new BlockMaterial(BlockMaterialType.Air, transparent: true, replaceable: true);
        public static readonly BlockMaterial Grass = new BlockMaterial(BlockMaterialType.Grass, solid: true);
        public static readonly BlockMaterial Dirt = new BlockMaterial(BlockMaterialType.Ground, solid: true);
        public static readonly BlockMaterial Wood = new BlockMaterial(BlockMaterialType.Wood, solid: true, canBurn: true);
        public static readonly BlockMaterial Stone = new BlockMaterial(BlockMaterialType.Rock, solid: true, requiresTool: true);
        public static readonly BlockMaterial Iron = new BlockMaterial(BlockMaterialType.Iron, solid: true, requiresTool: true);
        public static readonly BlockMaterial Anvil = new BlockMaterial(BlockMaterialType.Anvil, solid: true, requiresTool: true);
        public static readonly BlockMaterial Water = new BlockMaterial(BlockMaterialType.Water, liquid: true, translucent: true, replaceable: true);
        public static readonly BlockMaterial Lava = new BlockMaterial(BlockMaterialType.Lava, liquid: true, replaceable: true);
        public static readonly BlockMaterial Leaves = new BlockMaterial(BlockMaterialType.Leaves, solid: true, translucent: true, canBurn: true);
        public static readonly BlockMaterial Plants = new BlockMaterial(BlockMaterialType.Plants, transparent: true);
        public static readonly BlockMaterial Vines = new BlockMaterial(BlockMaterialType.Vine, transparent: true, canBurn: true, replaceable: true);
        public static readonly BlockMaterial Sponge = new BlockMaterial(BlockMaterialType.Sponge, solid: true);
        public static readonly BlockMaterial Cloth = new BlockMaterial(BlockMaterialType.Cloth, solid: true, canBurn: true);
        public static readonly BlockMaterial Fire = new BlockMaterial(BlockMaterialType.Fire, transparent: true, replaceable: true);
        public static readonly BlockMaterial Sand = new BlockMaterial(BlockMaterialType.Sand, solid: true);
        public static readonly BlockMaterial Circuits = new BlockMaterial(BlockMaterialType.Circuits, transparent: true);
        public static readonly BlockMaterial Glass = new BlockMaterial(BlockMaterialType.Glass, solid: true, translucent: true);
        public static readonly BlockMaterial TNT = new BlockMaterial(BlockMaterialType.Tnt, solid: true, translucent: true, canBurn: true);
        public static readonly BlockMaterial Coral = new BlockMaterial(BlockMaterialType.Coral, solid: true);
        public static readonly BlockMaterial Ice = new BlockMaterial(BlockMaterialType.Ice, solid: true, translucent: true);
        public static readonly BlockMaterial Snow = new BlockMaterial(BlockMaterialType.Snow, transparent: true, translucent: true, replaceable: true, requiresTool: true);
        public static readonly BlockMaterial CraftedSnow = new BlockMaterial(BlockMaterialType.CraftedSnow, solid: true, requiresTool: true);
        public static readonly BlockMaterial Cactus = new BlockMaterial(BlockMaterialType.Cactus, solid: true, translucent: true);
        public static readonly BlockMaterial Clay = new BlockMaterial(BlockMaterialType.Clay, solid: true);
        /// <summary>
        /// Pumpkins and melons; they sound like wood.
        /// </summary>
        public static readonly BlockMaterial Gourd = new BlockMaterial(BlockMaterialType.Wood, solid: true);
        public static readonly BlockMaterial Cake = new BlockMaterial(BlockMaterialType.Cake, solid: true);
        public static readonly BlockMaterial Web = new BlockMaterial(BlockMaterialType.Web, transparent: true, requiresTool: true);
        public static readonly BlockMaterial Portal = new BlockMaterial(BlockMaterialType.Portal, transparent: true);

        private BlockMaterial(BlockMaterialType materialType, bool solid = false, bool liquid = false,
            bool transparent = false, bool translucent = false, bool canBurn = false, bool replaceable = false,
            bool requiresTool = false)
        {
            MaterialType = materialType;
            IsSolid = solid;
            IsLiquid = liquid;
            IsTransparent = transparent;
            IsTranslucent = translucent;
            CanBurn = canBurn;
            Replaceable = replaceable;
            RequiresTool = requiresTool;
        }

        /// <summary>
        /// The sound and category of the material.
        /// </summary>
        public BlockMaterialType MaterialType { get; private set; }

        public bool IsSolid { get; private set; }

        public bool IsLiquid { get; private set; }

        /// <summary>
        /// Neither solid nor liquid: air, fire, plants, wires and the like, which light and sight
        /// pass through.
        /// </summary>
        public bool IsTransparent { get; private set; }

        /// <summary>
        /// Lets light through although it may be solid, as glass, ice and leaves do.
        /// </summary>
        public bool IsTranslucent { get; private set; }

        public bool CanBurn { get; private set; }

        /// <summary>
        /// A placed block may take this material's place.
        /// </summary>
        public bool Replaceable { get; private set; }

        /// <summary>
        /// Breaking it by hand drops nothing; a fitting tool is needed.
        /// </summary>
        public bool RequiresTool { get; private set; }

        /// <summary>
        /// Entities cannot walk through it; true for every solid material.
        /// </summary>
        public bool BlocksMovement
        {
            get { return IsSolid; }
        }

        /// <summary>
        /// Solid and not letting light through.
        /// </summary>
        public bool IsOpaque
        {
            get { return IsSolid && !IsTranslucent; }
        }

        public override string ToString()
        {
            return MaterialType.ToString();
        }
    }
}
