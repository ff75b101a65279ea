namespace Planet.Enums
{
    /// <summary>
    /// Categories 0 to 120 cover blocks and 121 onward cover items. The values are explicit, so ids
    /// must not shift.
    /// </summary>
    public enum ItemCategory
    {
        // See the list at https://oreilly.com/library/view/minecraft-modding-with/9781449302863/apas02.html
        
        // Blocks stubs (0-120)
        StubBlocks = 0,
        /// <summary>
        /// This id stays reserved, since removing it would shift every later id.
        /// </summary>
        AirId = 1, // Not used anymore. Should be removed whit some id shifting
        Stones = 2, // Stone, Mossy Stone, Granite, Marble
        Dirt = 3, // Dirt, Grass, Podzol, Gravel
        Cobble = 4, // Cobblestone, Mossy Cobblestone
        Planks = 5, // Wood Planks (1,2,3,4,5,6)
        Sapling = 6, // Wood Sapling (1,2,3,4,5,6)
        Bedrock = 7, // Bedrock
        BoneBlock = 8, // Bone Block
        Water = 9, // Still Water, Flowing Water
        Lava = 10,  // Still Lava, Flowing Lava
        Sand = 11, // Sand, Red Sand
        Gravel = 12, // Gravel
        Ore = 13, // Gold, Iron
        OreBlock = 14, // Gold Block, Iron Block
        Wood = 15, // Wood (Oak, Spruce, Birch, Jungle)
        Leaves = 16, // Leaves (Oak, Spruce, Birch, Jungle)
        Sponge = 17, // Sponge
        Glass = 18, // Glass
        StainedGlassBlock = 19,
        GlassPane = 20,
        Dispenser = 21, // Disp 0, Disp 1, Disp 2, Disp 3, Disp 4, Disp 5, 
        Dropper = 22, // Dropper
        NoteBlock = 23, // Note Block
        BedBlock = 24, // Bed Blocks
        PoweredRail = 25, // PoweredRail - “on”, PoweredRail - “off”
        DetectorRail = 26, // DetectorRail - “on”
        /// <summary>
        /// The head part exists only as an internal block.
        /// </summary>
        StickyPiston = 27, // StickyPiston - “base”, StickyPiston - “head” (* Only used as internal block)
        Web = 28, // Cobweb
        Plant = 29, // Grass, Fern, DeadBush
        Piston = 30, // Piston Base, Piston Head (* Only used as internal block)
        /// <summary>
        /// An invisible placeholder block.
        /// </summary>
        PistonExtension = 31, // 31 Invisible block of sorts - Seems place holder for prior piston head...
        Wool = 32, // White, Orange, Magenta, Light Blue, Yellow, Lime, Pink, Gray, Light Gray, Cyan, Purple, Blue, Brown, Green, Red, Black
        WoolDyes = 33,
        CarpetBlock = 34,
        /// <summary>
        /// Used internally only.
        /// </summary>
        PistonMoving = 35, // Internal usage only 
        Dandelion = 36,    // Dandelions etc.
        Slabs = 37, // Slabs (Stone, Sand, Wood... double, top, bottom etc...)
        BrickBlock = 38, // Brick Block
        TNT = 39, //TNT
        Bookshelf = 40, // Bookshelf
        Obsidian = 41, // Obsidian
        Torch = 42, // Torch
        RedstoneTorch = 43, // RedstoneTorch
        Fire = 44, // Fire
        MobSpawnerBlock = 45, // Mob Spawner
        Stairs = 46, //Stairs (Oak, Cobblestone, Brick, Stone Brick, Nether Brick, Sandstone, Spruce, Birch, Jungle, Quartz)
        Chest = 47, // Chest
        RedstoneDust = 48, // Redstone Wire
        WorkBench = 49, // Crafting workbench
        CropsBlock = 50, // Crops block
        Farmland = 51, // Farmland
        Furnace = 52, // Furnace
        Sign = 53, // Sign
        Doors = 54, // Doors (Wood, Iron)
        TrapDoor = 55, // Trap door
        Ladder = 56, // Ladder
        Rails = 57, // Rails
        WallSign = 58, // WallSign
        Lever = 59, // Lever
        PressurePlates = 60, // Pressure plates (Stone, Light Gold, Heavy Iron, Wood)
        Buttons = 61, // Buttons (Wood, Stone)
        Snow = 62, // Snow (layer and block)
        Ice = 63, // Ice
        ClayBlock = 64, // Clay Block
        SugarCaneBlock = 65, // Sugar Cane Block
        Jukebox = 66, // Jukebox
        Fences = 67, // Fences (Wood, Nether Brick)
        FenceGates = 68, // Fence gates (Oak Wood, Jungle Wood, Dark Oak Wood, Spruce Wood, Birch Wood, Acacia wood)
        Netherrack = 69, // Netherrack
        SoulSand = 70, // Soul Sand
        GlowStone = 71, // Glow stone block
        Portal = 72, // Portal
        JackOLantern = 73, // Jack o’lantern
        Cake = 74, // Cake block
        /// <summary>
        /// One category covers both repeaters and comparators.
        /// </summary>
        RedStone = 75, // Repeaters (non-powered & powered), Comparaters(comparision & subtraction modes)
        Fish = 76, // Salmon, Tropical Fish, Puffer Fish, Cod, Clownfish, Red Snapper
        IronBars = 77, // Iron bars
        Vines = 78, // Vines
        Mycelium = 79, // Mycelium
        LyliPad = 80, // Lily pad
        NetherWart = 81, // Nether wart
        EnchantmentTable = 82, // Enchantment Table
        BrewingStand = 83, // Brewing Stand
        Cauldron = 84, // Cauldron
        EndStone = 85, // End Stone
        DragonEgg = 86, // Dragon Egg
        Lamp = 87, // Redstone lamp block (regular & inverted)
        Cocoa = 88, // Cocoa
        TripwireHook = 89, // Tripwire Hook
        Tripwire = 90, // Tripwire
        CommandBlock = 91, // Command block
        Beacon = 92, // Beacon Block
        CobbleStoneWall = 93, // Cobblestone Wall
        CarrotBlock = 94, // Carrot Crops
        PotatoBlock = 95, // Potato Crops
        BeetrootBlock = 96, // Beetroot Crops
        Head = 97, // Mob Heads (Skeleton, Wither Skeleton, Zombie, Player, Creeper, Piglin, Dragon)
        Anvil = 98, // Anvil
        Seeds = 99, // (Base) Seeds
        Swords = 100, // Swords
        Shovels = 101, // Shovels
        Pickaxes = 102, // Pickaxes
        Axes = 103, // Axes
        Hoes = 104, // Hoes
        Ingots = 105, // Ingots or Nuggets (Iron, Gold)
        Helmets = 106, // (All) Helmets
        Chestplates = 107, // (All) Chestplates
        Leggings = 108, // (All) Leggings
        Boots = 109, // (All) Boots
        Bread = 110, // Bread
        Bucket = 111, // Buckets (empty, water, lava)
        Shears = 112, // Shears
        Bowl = 113, // Bowl
        MushroomStew = 114, // Mushroom Soup  
        RabbitStew = 115, // Rabbit Stew  
        PumpkinPie = 116, // Pumpkin Pie
        GlassBottle = 117, // Glass bottle 
        Wheat = 118, // Wheat
        Potions = 119, // Potions
        /// <summary>
        /// 120 is the last id in the block range.
        /// </summary>
        Unknown = 120, // I do not know what it is - you can help to find it out

        // Items stubs (121-...)
        GoldenNugget = 121, // Golden Nugget    
        GoldenCarrot = 122, // Golden Carrot   
        GlisteringMelon = 123, // Glistering Melon
        GoldenApple = 124, // Golden Apple
        Stick = 125, // Stick
        Leather = 126, // Leather
        /// <summary>
        /// One category holds many mob drops and brewing ingredients.
        /// </summary>
        Ingredients = 127, // Bones, Gunpowder, Porkchop, Chicken, Beef, Spider Eye, Ghast Tear, Fermented Spider Eye, Blaze Powder, Magma Cream
        BowAndArrows = 128, // Bow (any step) & Arrow
        Crossbow = 129, // Crossbow (any step)
        FishingRod = 130, // Fishing Rod
        FlintAndSteel = 131, // Flint and steel
        BeetrootSoup = 132, // Beetroot Soup
        Slime = 133, // Slimeball
        Cookie = 134, // Cookie
        /// <summary>
        /// Kept so that the ids stay stable.
        /// </summary>
        Elytra = 135, // Elytra (support was never released - so you may ignore it)
        /// <summary>
        /// A pot only counts as this item when something is planted in it.
        /// </summary>
        FlowerPot = 136, // Flower Pot "Flowers" (requires flower inside - Sapling, Bush, Mushroom or Cactus) 
    }
}
