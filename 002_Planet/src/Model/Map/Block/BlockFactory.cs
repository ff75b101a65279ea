using System.Collections.Generic;
using Planet.Controller.Audio;
using Planet.Enums;
using Planet.Model.Map.Block.Data;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block
{
    /// <summary>
    /// Factory for every block type. Each Create method builds a new instance with the block's
    /// classic id, its name key, texture, hardness, resistance, palette category and fuel time;
    /// the block set registers them by id. Ids above 200 are the game's own blocks: 200 the TV,
    /// 201 the lucky block and 241 the private chest.
    /// </summary>
    internal class BlockFactory : IBlockFactory
    {
        /// <summary>
        /// Items thrown on dig start rather than used on a block: snowball, egg, fire charge and
        /// splash potion.
        /// </summary>
        public static readonly HashSet<int> ThrowableItems = new HashSet<int> { 332, 344, 385, 438 };

        /// <summary>
        /// Items consumed whether or not the player is hungry: golden apple, milk and potions.
        /// </summary>
        public static readonly HashSet<int> HungerIndependentItems = new HashSet<int> { 322, 335, 373 };

        /// <summary>
        /// Items that switch the touch controls to their use mode: the throwables and the
        /// fishing rod.
        /// </summary>
        public static readonly HashSet<int> ItemsCanBeUsed = new HashSet<int> { 332, 344, 346, 385, 438 };

        private readonly IAudioController _audioController;
        private readonly IBiomeColorService _biomeColorService;

        /// <summary>
        /// The biome colours go to the blocks tinted by biome (grass, leaves, vines, lily pad,
        /// double plants), the audio controller to the doors.
        /// </summary>
        public BlockFactory(IBiomeColorService biomeColorService, IAudioController audioController)
        {
            _biomeColorService = biomeColorService;
            _audioController = audioController;
        }

        /// <summary>
        /// The lit furnace, id 62. Passing true is its only constructor difference from the unlit
        /// 61, and it stays out of the palette.
        /// </summary>
        public FurnaceBlock CreateActiveFurnaceBlock()
        {
            var block = new FurnaceBlock(62, true);
            block.SetHardness(3.5f).SetKeyName(LangResources.Blocks.FurnaceActive)
                .SetItemCategory(ItemCategory.Furnace).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Resistance 2000, the same as obsidian.
        /// </summary>
        public AnvilBlock CreateAnvilBlock()
        {
            var block = new AnvilBlock(145, BlockMaterial.Anvil);
            block.SetHardness(5f).SetResistance(2000f).SetKeyName(LangResources.Blocks.Anvil)
                .SetItemCategory(ItemCategory.Anvil);
            return block;
        }

        /// <summary>
        /// Unbreakable with resistance 6000000, like bedrock, the command block and the private
        /// chest. Unlike the command block, it stays in the palette.
        /// </summary>
        public BarrierBlock CreateBarrierBlock()
        {
            var block = new BarrierBlock(166, BlockMaterial.Stone);
            block.SetBlockUnbreakable().SetResistance(6000000f).SetKeyName(LangResources.Blocks.Barrier)
                .SetTextureName("barrier");
            return block;
        }

        /// <summary>
        /// Glass material but hardness 3, ten times the 0.3 of plain glass.
        /// </summary>
        public BeaconBlock CreateBeaconBlock()
        {
            var block = new BeaconBlock(138, BlockMaterial.Glass);
            block.SetHardness(3f).SetKeyName(LangResources.Blocks.Beacon).SetItemCategory(ItemCategory.Beacon);
            return block;
        }

        /// <summary>
        /// Kept out of the palette. Hardness 0.2.
        /// </summary>
        public BedBlock CreateBedBlock()
        {
            var block = new BedBlock(26);
            block.SetHardness(0.2f).SetKeyName(LangResources.Blocks.Bed)
                .SetItemCategory(ItemCategory.BedBlock).SetDontAddToPalette();
            return block;
        }

        public Block CreateBedrockBlock()
        {
            var block = new Block(7, BlockMaterial.Stone);
            block.SetBlockUnbreakable().SetResistance(6000000f).SetKeyName(LangResources.Blocks.BedRock)
                .SetTextureName("bedrock").SetItemCategory(ItemCategory.Bedrock);
            return block;
        }

        /// <summary>
        /// Hardness 0 breaks it at once, like the other crops, and like them it stays out of the
        /// palette.
        /// </summary>
        public BeetrootBlock CreateBeetrootBlock()
        {
            var block = new BeetrootBlock(207);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.BeetrootCrops)
                .SetItemCategory(ItemCategory.BeetrootBlock).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Wood doors share hardness 3. Doors are the only blocks here given the audio controller.
        /// </summary>
        public DoorBlock CreateBirchDoorBlock()
        {
            var block = new DoorBlock(194, BlockMaterial.Wood, _audioController);
            block.SetHardness(3f).SetKeyName(LangResources.Blocks.BirchDoor).SetTextureName("door_birch")
                .SetItemCategory(ItemCategory.Doors).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Fences, gates, wood stairs, logs and planks all burn for 300.
        /// </summary>
        public FenceBlock CreateBirchFenceBlock()
        {
            var block = new FenceBlock(189);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.BirchFence)
                .SetTextureName("fence_birch").SetItemCategory(ItemCategory.Fences).SetFuelTime(300);
            return block;
        }

        public FenceGateBlock CreateBirchFenceGateBlock()
        {
            var block = new FenceGateBlock(184);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.BirchFenceGate)
                .SetTextureName("fence_gate_birch").SetItemCategory(ItemCategory.FenceGates).SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Stairs use their wood's plank texture, here "wood_birch".
        /// </summary>
        public StairsBlock CreateBirchWoodStairsBlock()
        {
            var block = new StairsBlock(135, BlockMaterial.Wood);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.BirchWoodStairs)
                .SetTextureName("wood_birch").SetItemCategory(ItemCategory.Stairs).SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Stone material, but no resistance is set.
        /// </summary>
        public BoneBlock CreateBoneBlock()
        {
            var block = new BoneBlock(216, BlockMaterial.Stone);
            block.SetHardness(2f).SetKeyName(LangResources.Blocks.BoneBlock)
                .SetItemCategory(ItemCategory.BoneBlock);
            return block;
        }

        public BookshelfBlock CreateBookshelfBlock()
        {
            var block = new BookshelfBlock(47);
            block.SetHardness(1.5f).SetKeyName(LangResources.Blocks.BookShelf).SetTextureName("bookshelf")
                .SetItemCategory(ItemCategory.Bookshelf).SetFuelTime(300);
            return block;
        }

        public BrewingStandBlock CreateBrewingStandBlock()
        {
            var block = new BrewingStandBlock(117, BlockMaterial.Iron);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.BrewingStand)
                .SetItemCategory(ItemCategory.BrewingStand);
            return block;
        }

        /// <summary>
        /// Brick and nether brick share hardness 2, resistance 10 and the BrickBlock category.
        /// </summary>
        public Block CreateBrickBlock()
        {
            var block = new Block(45, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.BrickBlock)
                .SetTextureName("brick").SetItemCategory(ItemCategory.BrickBlock);
            return block;
        }

        public StairsBlock CreateBrickStairsBlock()
        {
            var block = new StairsBlock(108, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.BrickStairs)
                .SetTextureName("brick").SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        /// <summary>
        /// Brown and red mushrooms and the poppy all use the Dandelion category.
        /// </summary>
        public MushroomBlock CreateBrownMushroomBlock()
        {
            var block = new MushroomBlock(39);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.BrownMushroom)
                .SetTextureName("mushroom_brown").SetItemCategory(ItemCategory.Dandelion);
            return block;
        }

        /// <summary>
        /// No item category is set. The same holds for hay bale, melon, pumpkin, quartz,
        /// prismarine, monster egg, the huge mushrooms, the lucky block and the TV.
        /// </summary>
        public CactusBlock CreateCactusBlock()
        {
            var block = new CactusBlock(81);
            block.SetHardness(0.4f).SetKeyName(LangResources.Blocks.Cactus).SetTextureName("cactus_item");
            return block;
        }

        public CakeBlock CreateCakeBlock()
        {
            var block = new CakeBlock(92);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.Cake).SetItemCategory(ItemCategory.Cake);
            return block;
        }

        /// <summary>
        /// Built as the white carpet on the "wool" texture.
        /// </summary>
        public CarpetBlock CreateCarpetBlock()
        {
            var block = new CarpetBlock(171, BlockMaterial.Cloth);
            block.SetHardness(0.1f).SetKeyName(LangResources.Blocks.CarpetWhite).SetTextureName("wool")
                .SetItemCategory(ItemCategory.CarpetBlock);
            return block;
        }

        /// <summary>
        /// Carrot 141 and potato 142 crops break at hardness 0 and stay out of the palette.
        /// </summary>
        public CarrotBlock CreateCarrotBlock()
        {
            var block = new CarrotBlock(141);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Carrot)
                .SetItemCategory(ItemCategory.CarrotBlock).SetDontAddToPalette();
            return block;
        }

        public CauldronBlock CreateCauldronBlock()
        {
            var block = new CauldronBlock(118, BlockMaterial.Iron);
            block.SetHardness(2f).SetKeyName(LangResources.Blocks.Cauldron).SetTextureName("cauldron_item")
                .SetItemCategory(ItemCategory.Cauldron);
            return block;
        }

        /// <summary>
        /// Burns for 300 like the other wooden blocks.
        /// </summary>
        public ChestBlock CreateChestBlock()
        {
            var block = new ChestBlock(54);
            block.SetHardness(2.5f).SetKeyName(LangResources.Blocks.Chest).SetItemCategory(ItemCategory.Chest)
                .SetFuelTime(300);
            return block;
        }

        public ClayBlock CreateClayBlock()
        {
            var block = new ClayBlock(82);
            block.SetHardness(0.6f).SetKeyName(LangResources.Blocks.Clay).SetTextureName("clay")
                .SetItemCategory(ItemCategory.ClayBlock);
            return block;
        }

        /// <summary>
        /// All ores share hardness 3 and resistance 5.
        /// </summary>
        public OreBlock CreateCoalOreBlock()
        {
            var block = new OreBlock(16);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.Coal)
                .SetTextureName("coal_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        /// <summary>
        /// Cobble and moss stone share hardness 2, resistance 10 and the Cobble category.
        /// </summary>
        public Block CreateCobbleBlock()
        {
            var block = new Block(4, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.CobbleStone)
                .SetTextureName("cobble").SetItemCategory(ItemCategory.Cobble);
            return block;
        }

        public CobbleStoneWallBlock CreateCobbleStoneWallBlock()
        {
            var block = new CobbleStoneWallBlock(139, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.CobbleStoneWall)
                .SetItemCategory(ItemCategory.CobbleStoneWall);
            return block;
        }

        /// <summary>
        /// Hardness 4, above stone's 1.5.
        /// </summary>
        public CobwebBlock CreateCobwebBlock()
        {
            var block = new CobwebBlock(30, BlockMaterial.Web);
            block.SetHardness(4f).SetKeyName(LangResources.Blocks.Cobweb).SetTextureName("web")
                .SetItemCategory(ItemCategory.Web);
            return block;
        }

        /// <summary>
        /// Unbreakable, keyed as Unknown, and kept out of the palette.
        /// </summary>
        public CommandBlock CreateCommandBlock()
        {
            var block = new CommandBlock(137);
            block.SetBlockUnbreakable().SetResistance(6000000f).SetKeyName(LangResources.Blocks.Unknown)
                .SetTextureName("command_block").SetItemCategory(ItemCategory.CommandBlock)
                .SetDontAddToPalette();
            return block;
        }

        public CropsBlock CreateCropsBlock()
        {
            var block = new CropsBlock(59);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Crops)
                .SetItemCategory(ItemCategory.CropsBlock).SetDontAddToPalette();
            return block;
        }

        public FlowerBlock CreateDandelionBlock()
        {
            var block = new FlowerBlock(37);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Dandelion).SetTextureName("dandelion")
                .SetItemCategory(ItemCategory.Dandelion);
            return block;
        }

        /// <summary>
        /// Built as DeadBushBlock but returned as FlowerBlock.
        /// </summary>
        public FlowerBlock CreateDeadBushBlock()
        {
            var block = new DeadBushBlock(32);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.DeadBush).SetTextureName("deadbush")
                .SetItemCategory(ItemCategory.Plant);
            return block;
        }

        /// <summary>
        /// Storage blocks have resistance 10. Diamond, emerald and iron have hardness 5, gold 3.
        /// </summary>
        public OreStorageBlock CreateDiamondBlock()
        {
            var block = new OreStorageBlock(57);
            block.SetHardness(5f).SetResistance(10f).SetKeyName(LangResources.Blocks.DiamondBlock)
                .SetTextureName("diamond_block").SetItemCategory(ItemCategory.OreBlock);
            return block;
        }

        public OreBlock CreateDiamondOreBlock()
        {
            var block = new OreBlock(56);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.DiamondOre)
                .SetTextureName("diamond_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        public DirtBlock CreateDirtBlock()
        {
            var block = new DirtBlock(3);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.Dirt).SetItemCategory(ItemCategory.Dirt);
            return block;
        }

        /// <summary>
        /// Grass, id 2, takes the biome colours. Grass path 208 shares its Dirt category without
        /// them.
        /// </summary>
        public DirtWithGrassBlock CreateDirtWithGrassBlock()
        {
            var block = new DirtWithGrassBlock(2, _biomeColorService);
            block.SetHardness(0.6f).SetKeyName(LangResources.Blocks.DirtWithGrassBlock)
                .SetItemCategory(ItemCategory.Dirt);
            return block;
        }

        public DispenserBlock CreateDispenserBlock()
        {
            var block = new DispenserBlock(23);
            block.SetHardness(3.5f).SetKeyName(LangResources.Blocks.Dispenser)
                .SetItemCategory(ItemCategory.Dispenser);
            return block;
        }

        /// <summary>
        /// Takes the biome colours and uses Vines material, like tall grass.
        /// </summary>
        public DoublePlantBlock CreateDoublePlantBlock()
        {
            var block = new DoublePlantBlock(175, BlockMaterial.Vines, _biomeColorService);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.DoubleTallgrass)
                .SetItemCategory(ItemCategory.Plant);
            return block;
        }

        /// <summary>
        /// Double slabs 43, 125 and 181 stay out of the palette. Only the single slabs 44, 126 and
        /// 182 are in it.
        /// </summary>
        public DoubleRedSandstoneSlabBlock CreateDoubleRedSandstoneSlabBlock()
        {
            var block = new DoubleRedSandstoneSlabBlock(181);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.DoubleRedSandstoneSlab)
                .SetItemCategory(ItemCategory.Slabs).SetDontAddToPalette();
            return block;
        }

        public DoubleStoneSlabBlock CreateDoubleSlabBlock()
        {
            var block = new DoubleStoneSlabBlock(43);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.DoubleStoneSlab)
                .SetItemCategory(ItemCategory.Slabs).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Burns 300, twice the 150 of the single wood slab.
        /// </summary>
        public DoubleWoodSlabBlock CreateDoubleWoodSlabBlock()
        {
            var block = new DoubleWoodSlabBlock(125);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.DoubleOakWoodSlab)
                .SetItemCategory(ItemCategory.Slabs).SetFuelTime(300).SetDontAddToPalette();
            return block;
        }

        public DropperBlock CreateDropperBlock()
        {
            var block = new DropperBlock(158);
            block.SetHardness(3.5f).SetKeyName(LangResources.Blocks.Dropper)
                .SetItemCategory(ItemCategory.Dropper);
            return block;
        }

        public OreStorageBlock CreateEmeraldBlock()
        {
            var block = new OreStorageBlock(133);
            block.SetHardness(5f).SetResistance(10f).SetKeyName(LangResources.Blocks.EmeraldBlock)
                .SetTextureName("emerald_block").SetItemCategory(ItemCategory.OreBlock);
            return block;
        }

        public OreBlock CreateEmeraldOreBlock()
        {
            var block = new OreBlock(129);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.Emerald)
                .SetTextureName("emerald_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        public FarmlandBlock CreateFarmlandBlock()
        {
            var block = new FarmlandBlock(60);
            block.SetHardness(0.6f).SetKeyName(LangResources.Blocks.Farmland)
                .SetItemCategory(ItemCategory.Farmland);
            return block;
        }

        public FenceBlock CreateFenceBlock()
        {
            var block = new FenceBlock(85);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.Fence)
                .SetTextureName("fence").SetItemCategory(ItemCategory.Fences).SetFuelTime(300);
            return block;
        }

        public FenceGateBlock CreateFenceGateBlock()
        {
            var block = new FenceGateBlock(107);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.FenceGate)
                .SetTextureName("fence_gate").SetItemCategory(ItemCategory.FenceGates).SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Hardness 0 and out of the palette.
        /// </summary>
        public FireBlock CreateFireBlock()
        {
            var block = new FireBlock(51);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Fire).SetItemCategory(ItemCategory.Fire)
                .SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Circuits material, hardness 0, out of the palette.
        /// </summary>
        public FlowerPotBlock CreateFlowerPotBlock()
        {
            var block = new FlowerPotBlock(140, BlockMaterial.Circuits);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.FlowerPot).SetTextureName("flower_pot_item")
                .SetItemCategory(ItemCategory.FlowerPot).SetDontAddToPalette();
            return block;
        }

        public FurnaceBlock CreateFurnaceBlock()
        {
            var block = new FurnaceBlock(61, false);
            block.SetHardness(3.5f).SetKeyName(LangResources.Blocks.Furnace)
                .SetItemCategory(ItemCategory.Furnace);
            return block;
        }

        public GlassBlock CreateGlassBlock()
        {
            var block = new GlassBlock(20, BlockMaterial.Glass);
            block.SetHardness(0.3f).SetKeyName(LangResources.Blocks.Glass).SetTextureName("glass")
                .SetItemCategory(ItemCategory.Glass);
            return block;
        }

        public GlassPane CreateGlassPaneBlock()
        {
            var block = new GlassPane(102, BlockMaterial.Glass);
            block.SetHardness(0.3f).SetKeyName(LangResources.Blocks.GlassPane).SetTextureName("glass")
                .SetItemCategory(ItemCategory.GlassPane);
            return block;
        }

        public GlowStoneBlock CreateGlowStoneBlock()
        {
            var block = new GlowStoneBlock(89, BlockMaterial.Glass);
            block.SetHardness(0.3f).SetKeyName(LangResources.Blocks.GlowStone).SetTextureName("glowstone")
                .SetItemCategory(ItemCategory.GlowStone);
            return block;
        }

        public OreStorageBlock CreateGoldBlock()
        {
            var block = new OreStorageBlock(41);
            block.SetHardness(3f).SetResistance(10f).SetKeyName(LangResources.Blocks.GoldBlock)
                .SetTextureName("gold_block").SetItemCategory(ItemCategory.OreBlock);
            return block;
        }

        public OreBlock CreateGoldOreBlock()
        {
            var block = new OreBlock(14);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.Gold)
                .SetTextureName("gold_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        /// <summary>
        /// Tall grass, id 31, with Vines material and biome colours.
        /// </summary>
        public GrassBlock CreateGrassBlock()
        {
            var block = new GrassBlock(31, BlockMaterial.Vines, _biomeColorService);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.TallGrass)
                .SetItemCategory(ItemCategory.Plant);
            return block;
        }

        public GrassPathBlock CreateGrassPathBlock()
        {
            var block = new GrassPathBlock(208);
            block.SetHardness(0.65f).SetKeyName(LangResources.Blocks.GrassPath)
                .SetItemCategory(ItemCategory.Dirt);
            return block;
        }

        public GravelBlock CreateGravelBlock()
        {
            var block = new GravelBlock(13);
            block.SetHardness(0.6f).SetKeyName(LangResources.Blocks.Gravel).SetTextureName("gravel")
                .SetItemCategory(ItemCategory.Gravel);
            return block;
        }

        /// <summary>
        /// Hardened and stained clay share hardness 1.25, resistance 7 and the ClayBlock category.
        /// </summary>
        public HardenedClayBlock CreateHardenedClayBlock()
        {
            var block = new HardenedClayBlock(172);
            block.SetHardness(1.25f).SetResistance(7f).SetKeyName(LangResources.Blocks.HardenedClay)
                .SetTextureName("hardened_clay").SetItemCategory(ItemCategory.ClayBlock);
            return block;
        }

        public HayBaleBlock CreateHayBaleBlock()
        {
            var block = new HayBaleBlock(170);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.HayBale);
            return block;
        }

        /// <summary>
        /// Keyed as Unknown and kept out of the palette.
        /// </summary>
        public HeadBlock CreateHeadBlock()
        {
            var block = new HeadBlock(144, BlockMaterial.Circuits);
            block.SetHardness(1f).SetKeyName(LangResources.Blocks.Unknown).SetItemCategory(ItemCategory.Head)
                .SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Huge mushrooms 99 and 100 burn for 300 and have no item category.
        /// </summary>
        public HugeMushroomBlock CreateHugeBrownMushroomBlock()
        {
            var block = new HugeMushroomBlock(99);
            block.SetHardness(0.2f).SetKeyName(LangResources.Blocks.HugeBrownMushroom).SetFuelTime(300);
            return block;
        }

        public HugeMushroomBlock CreateHugeRedMushroomBlock()
        {
            var block = new HugeMushroomBlock(100);
            block.SetHardness(0.2f).SetKeyName(LangResources.Blocks.HugeRedMushroom).SetFuelTime(300);
            return block;
        }

        public IceBlock CreateIceBlock()
        {
            var block = new IceBlock(79);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.Ice).SetTextureName("ice")
                .SetItemCategory(ItemCategory.Ice);
            return block;
        }

        public IronBars CreateIronBarsBlock()
        {
            var block = new IronBars(101, BlockMaterial.Iron);
            block.SetHardness(5f).SetResistance(10f).SetKeyName(LangResources.Blocks.IronBars)
                .SetTextureName("iron_bars").SetItemCategory(ItemCategory.IronBars);
            return block;
        }

        public OreStorageBlock CreateIronBlock()
        {
            var block = new OreStorageBlock(42);
            block.SetHardness(5f).SetResistance(10f).SetKeyName(LangResources.Blocks.IronBlock)
                .SetTextureName("iron_block").SetItemCategory(ItemCategory.OreBlock);
            return block;
        }

        /// <summary>
        /// Hardness 5, above the 3 of wood doors, with the same audio controller.
        /// </summary>
        public DoorBlock CreateIronDoorBlock()
        {
            var block = new DoorBlock(71, BlockMaterial.Iron, _audioController);
            block.SetHardness(5f).SetKeyName(LangResources.Blocks.IronDoor).SetTextureName("door_iron")
                .SetItemCategory(ItemCategory.Doors).SetDontAddToPalette();
            return block;
        }

        public OreBlock CreateIronOreBlock()
        {
            var block = new OreBlock(15);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.Iron)
                .SetTextureName("iron_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        /// <summary>
        /// Hardness 5 and no fuel time. The wood trapdoor has 3 and burns 300.
        /// </summary>
        public TrapDoorBlock CreateIronTrapDoorBlock()
        {
            var block = new TrapDoorBlock(167, BlockMaterial.Iron);
            block.SetHardness(5f).SetKeyName(LangResources.Blocks.IronTrapDoor)
                .SetTextureName("iron_trapdoor").SetItemCategory(ItemCategory.TrapDoor);
            return block;
        }

        /// <summary>
        /// Passing true marks the lit pumpkin, id 91. The plain pumpkin, 86, passes false.
        /// </summary>
        public PumpkinBlock CreateJackOLanternBlock()
        {
            var block = new PumpkinBlock(91, true);
            block.SetHardness(1f).SetKeyName(LangResources.Blocks.LanternPumpkin)
                .SetItemCategory(ItemCategory.JackOLantern);
            return block;
        }

        public JukeBoxBlock CreateJukeBoxBlock()
        {
            var block = new JukeBoxBlock(84);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.JukeBox)
                .SetItemCategory(ItemCategory.Jukebox).SetFuelTime(300);
            return block;
        }

        public DoorBlock CreateJungleDoorBlock()
        {
            var block = new DoorBlock(195, BlockMaterial.Wood, _audioController);
            block.SetHardness(3f).SetKeyName(LangResources.Blocks.JungleDoor).SetTextureName("door_jungle")
                .SetItemCategory(ItemCategory.Doors).SetDontAddToPalette();
            return block;
        }

        public FenceBlock CreateJungleFenceBlock()
        {
            var block = new FenceBlock(190);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.JungleFence)
                .SetTextureName("fence_jungle").SetItemCategory(ItemCategory.Fences).SetFuelTime(300);
            return block;
        }

        public FenceGateBlock CreateJungleFenceGateBlock()
        {
            var block = new FenceGateBlock(185);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.JungleFenceGate)
                .SetTextureName("fence_gate_jungle").SetItemCategory(ItemCategory.FenceGates).SetFuelTime(300);
            return block;
        }

        public StairsBlock CreateJungleWoodStairsBlock()
        {
            var block = new StairsBlock(136, BlockMaterial.Wood);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.JungleWoodStairs)
                .SetTextureName("wood_jungle").SetItemCategory(ItemCategory.Stairs).SetFuelTime(300);
            return block;
        }

        public LadderBlock CreateLadderBlock()
        {
            var block = new LadderBlock(65);
            block.SetHardness(0.4f).SetKeyName(LangResources.Blocks.Ladder).SetTextureName("ladder")
                .SetItemCategory(ItemCategory.Ladder);
            return block;
        }

        /// <summary>
        /// A plain Block in the OreBlock category, with the ores' hardness 3 and resistance 5, not
        /// the storage blocks' 10.
        /// </summary>
        public Block CreateLapisLazuliBlock()
        {
            var block = new Block(22, BlockMaterial.Stone);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.LapisBlock)
                .SetTextureName("lapis_block").SetItemCategory(ItemCategory.OreBlock);
            return block;
        }

        public OreBlock CreateLapisLazuliOreBlock()
        {
            var block = new OreBlock(21);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.LapisOre)
                .SetTextureName("lapis_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        /// <summary>
        /// Flowing and still lava and water, ids 8 to 11, all use FlowingBlock with hardness 100
        /// and stay out of the palette.
        /// </summary>
        public FlowingBlock CreateLavaBlock()
        {
            var block = new FlowingBlock(10, BlockMaterial.Lava);
            block.SetHardness(100f).SetKeyName(LangResources.Blocks.Lava).SetTextureName("lava")
                .SetItemCategory(ItemCategory.Lava).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Leaves take the biome colours.
        /// </summary>
        public LeavesBlock CreateLeavesBlock()
        {
            var block = new LeavesBlock(18, _biomeColorService);
            block.SetHardness(0.2f).SetKeyName(LangResources.Blocks.OakLeaves)
                .SetItemCategory(ItemCategory.Leaves);
            return block;
        }

        public LeverBlock CreateLeverBlock()
        {
            var block = new LeverBlock(69, BlockMaterial.Circuits);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.Lever).SetTextureName("lever")
                .SetItemCategory(ItemCategory.Lever);
            return block;
        }

        /// <summary>
        /// Plants material with the biome colours and hardness 0.
        /// </summary>
        public LilyPadBlock CreateLilyPadBlock()
        {
            var block = new LilyPadBlock(111, BlockMaterial.Plants, _biomeColorService);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.LilyPad).SetTextureName("waterlily")
                .SetItemCategory(ItemCategory.LyliPad);
            return block;
        }

        /// <summary>
        /// Lit ore 74 passes true and stays out of the palette. Ore 73 passes false.
        /// </summary>
        public RedstoneOreBlock CreateLitRedstoneOreBlock()
        {
            var block = new RedstoneOreBlock(74, true);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.RedStoneOre)
                .SetTextureName("redstone_ore").SetItemCategory(ItemCategory.Ore).SetDontAddToPalette();
            return block;
        }

        public LogBlock CreateLogBlock()
        {
            var block = new LogBlock(17);
            block.SetHardness(2f).SetKeyName(LangResources.Blocks.WoodOak).SetItemCategory(ItemCategory.Wood)
                .SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Lucky block, id 201: hardness 0, no category, and in the palette.
        /// </summary>
        public Block CreateLuckyBlock()
        {
            var block = new Block(201, BlockMaterial.Wood);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Lucky).SetTextureName("lucky_block");
            return block;
        }

        public MelonBlock CreateMelonBlock()
        {
            var block = new MelonBlock(103);
            block.SetHardness(1f).SetKeyName(LangResources.Blocks.MelonBlock);
            return block;
        }

        /// <summary>
        /// The second id is the block the stem grows: 103, the melon built by CreateMelonBlock.
        /// </summary>
        public StemBlock CreateMelonStemBlock()
        {
            var block = new StemBlock(105, 103);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.MelonStem).SetDontAddToPalette();
            return block;
        }

        public MobSpawnerBlock CreateMobSpawnerBlock()
        {
            var block = new MobSpawnerBlock(52, BlockMaterial.Stone);
            block.SetHardness(5f).SetKeyName(LangResources.Blocks.MobSpawner).SetTextureName("mob_spawner")
                .SetItemCategory(ItemCategory.MobSpawnerBlock);
            return block;
        }

        public MonsterEggBlock CreateMonsterEggBlock()
        {
            var block = new MonsterEggBlock(97);
            block.SetHardness(0.75f).SetKeyName(LangResources.Blocks.StoneMonsterEgg);
            return block;
        }

        public Block CreateMossStoneBlock()
        {
            var block = new Block(48, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.MossStone)
                .SetTextureName("moss_stone").SetItemCategory(ItemCategory.Cobble);
            return block;
        }

        public MyceliumBlock CreateMyceliumBlock()
        {
            var block = new MyceliumBlock(110);
            block.SetHardness(0.6f).SetKeyName(LangResources.Blocks.MyceliumBlock)
                .SetItemCategory(ItemCategory.Mycelium);
            return block;
        }

        public Block CreateNetherBrickBlock()
        {
            var block = new Block(112, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.NetherBrick)
                .SetTextureName("nether_brick").SetItemCategory(ItemCategory.BrickBlock);
            return block;
        }

        public StairsBlock CreateNetherBrickStairsBlock()
        {
            var block = new StairsBlock(114, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.NetherBrickStairs)
                .SetTextureName("nether_brick").SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        public NetherrackBlock CreateNetherrackBlock()
        {
            var block = new NetherrackBlock(87);
            block.SetHardness(0.4f).SetKeyName(LangResources.Blocks.NetherRack).SetTextureName("netherrack")
                .SetItemCategory(ItemCategory.Netherrack);
            return block;
        }

        public NoteBlock CreateNoteBlock()
        {
            var block = new NoteBlock(25);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.NoteBlock).SetTextureName("music_block")
                .SetItemCategory(ItemCategory.NoteBlock).SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Hardness 50 is the highest of any block here apart from the fluids' 100.
        /// </summary>
        public ObsidianBlock CreateObsidianBlock()
        {
            var block = new ObsidianBlock(49);
            block.SetHardness(50f).SetResistance(2000f).SetKeyName(LangResources.Blocks.Obsidian)
                .SetTextureName("obsidian").SetItemCategory(ItemCategory.Obsidian);
            return block;
        }

        public FlowerBlock CreatePoppyBlock()
        {
            var block = new PoppyBlock(38);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Poppy)
                .SetItemCategory(ItemCategory.Dandelion);
            return block;
        }

        /// <summary>
        /// Unbreakable, but without the 6000000 resistance bedrock gets.
        /// </summary>
        public Block CreatePortalBlock()
        {
            var block = new PortalBlock(90);
            block.SetBlockUnbreakable().SetKeyName(LangResources.Blocks.Portal).SetTextureName("portal")
                .SetItemCategory(ItemCategory.Portal).SetDontAddToPalette();
            return block;
        }

        public PotatoBlock CreatePotatoBlock()
        {
            var block = new PotatoBlock(142);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Potato)
                .SetItemCategory(ItemCategory.PotatoBlock).SetDontAddToPalette();
            return block;
        }

        public PrismarineBlock CreatePrismarineBlock()
        {
            var block = new PrismarineBlock(168, BlockMaterial.Stone);
            block.SetHardness(1.5f).SetResistance(10f).SetKeyName(LangResources.Blocks.Prismarine);
            return block;
        }

        /// <summary>
        /// The id comes from BlockId cast to byte rather than a literal.
        /// </summary>
        public PrivateChestBlock CreatePrivateChestBlock()
        {
            var block = new PrivateChestBlock((byte) BlockId.PrivateChest);
            block.SetBlockUnbreakable().SetResistance(6000000f).SetKeyName(LangResources.Blocks.PrivateChest)
                .SetItemCategory(ItemCategory.Chest);
            return block;
        }

        public PumpkinBlock CreatePumpkinBlock()
        {
            var block = new PumpkinBlock(86, false);
            block.SetHardness(1f).SetKeyName(LangResources.Blocks.Pumpkin);
            return block;
        }

        /// <summary>
        /// The stem grows block 86, the pumpkin from CreatePumpkinBlock.
        /// </summary>
        public StemBlock CreatePumpkinStemBlock()
        {
            var block = new StemBlock(104, 86);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.PumpkinStem).SetDontAddToPalette();
            return block;
        }

        public QuartzBlock CreateQuartzBlock()
        {
            var block = new QuartzBlock(155, BlockMaterial.Stone);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.Quartz);
            return block;
        }

        /// <summary>
        /// The stairs get the Stairs category while the quartz block has none.
        /// </summary>
        public StairsBlock CreateQuartzStairsBlock()
        {
            var block = new StairsBlock(156, BlockMaterial.Stone);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.QuartzStairs).SetTextureName("quartz")
                .SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        public MushroomBlock CreateRedMushroomBlock()
        {
            var block = new MushroomBlock(40);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.RedMushroom).SetTextureName("mushroom_red")
                .SetItemCategory(ItemCategory.Dandelion);
            return block;
        }

        public SandStoneBlock CreateRedSandStoneBlock()
        {
            var block = new SandStoneBlock(179);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.RedSandStone)
                .SetItemCategory(ItemCategory.Sand);
            return block;
        }

        /// <summary>
        /// The single slab, 182, pairs with the double red sandstone slab, 181.
        /// </summary>
        public RedSandstoneSlabBlock CreateRedSandstoneSlabBlock()
        {
            var block = new RedSandstoneSlabBlock(182);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.RedSandstoneSlab)
                .SetItemCategory(ItemCategory.Slabs);
            return block;
        }

        public SandStoneStairs CreateRedSandstoneStairsBlock()
        {
            var block = new SandStoneStairs(180, BlockMaterial.Stone);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.RedSandstoneStairs)
                .SetTextureName("red_sandstone_side").SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        /// <summary>
        /// Iron material with hardness 5 and resistance 10, like the iron block.
        /// </summary>
        public RedstoneBlock CreateRedstoneBlock()
        {
            var block = new RedstoneBlock(152, BlockMaterial.Iron);
            block.SetHardness(5f).SetResistance(10f).SetKeyName(LangResources.Blocks.RedstoneBlock)
                .SetTextureName("redstone_block").SetItemCategory(ItemCategory.OreBlock);
            return block;
        }

        public RedstoneOreBlock CreateRedstoneOreBlock()
        {
            var block = new RedstoneOreBlock(73, false);
            block.SetHardness(3f).SetResistance(5f).SetKeyName(LangResources.Blocks.RedStoneOre)
                .SetTextureName("redstone_ore").SetItemCategory(ItemCategory.Ore);
            return block;
        }

        /// <summary>
        /// The off torch, 75, stays out of the palette. The on torch, 76, is the one in it.
        /// </summary>
        public RedstoneTorchBlock CreateRedstoneTorchOffBlock()
        {
            var block = new RedstoneTorchBlock(75);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.RedstoneTorch)
                .SetTextureName("redstone_torch_off").SetItemCategory(ItemCategory.RedstoneTorch)
                .SetDontAddToPalette();
            return block;
        }

        public RedstoneTorchBlock CreateRedstoneTorchOnBlock()
        {
            var block = new RedstoneTorchBlock(76);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.RedstoneTorch)
                .SetTextureName("redstone_torch_on").SetItemCategory(ItemCategory.RedstoneTorch);
            return block;
        }

        /// <summary>
        /// Uses the RedstoneDust category and stays out of the palette.
        /// </summary>
        public RedstoneWireBlock CreateRedstoneWireBlock()
        {
            var block = new RedstoneWireBlock(55, BlockMaterial.Circuits);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.RedstoneWire)
                .SetItemCategory(ItemCategory.RedstoneDust).SetDontAddToPalette();
            return block;
        }

        public SandBlock CreateSandBlock()
        {
            var block = new SandBlock(12);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.Sand).SetItemCategory(ItemCategory.Sand);
            return block;
        }

        public SandStoneBlock CreateSandStoneBlock()
        {
            var block = new SandStoneBlock(24);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.SandStone)
                .SetItemCategory(ItemCategory.Sand);
            return block;
        }

        public SandStoneStairs CreateSandstoneStairsBlock()
        {
            var block = new SandStoneStairs(128, BlockMaterial.Stone);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.SandstoneStairs)
                .SetTextureName("sandstone_side").SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        /// <summary>
        /// Burns 100, a third of a plank's 300.
        /// </summary>
        public SaplingBlock CreateSaplingBlock()
        {
            var block = new SaplingBlock(6, BlockMaterial.Plants);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.SaplingOak)
                .SetItemCategory(ItemCategory.Sapling).SetFuelTime(100);
            return block;
        }

        public StoneSlabBlock CreateSlabBlock()
        {
            var block = new StoneSlabBlock(44);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.StoneSlab)
                .SetItemCategory(ItemCategory.Slabs);
            return block;
        }

        public SlimeBlock CreateSlimeBlock()
        {
            var block = new SlimeBlock(165, BlockMaterial.Clay);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.SlimeBlock).SetTextureName("slime")
                .SetItemCategory(ItemCategory.Slime);
            return block;
        }

        public SnowBlock CreateSnowBlock()
        {
            var block = new SnowBlock(80);
            block.SetHardness(0.2f).SetKeyName(LangResources.Blocks.SnowBlock).SetTextureName("snow")
                .SetItemCategory(ItemCategory.Snow);
            return block;
        }

        /// <summary>
        /// Thin snow 78 and snow block 80 share the "snow" texture and Snow category. Their
        /// hardness is 0.1 and 0.2.
        /// </summary>
        public SnowPlateBlock CreateSnowPlateBlock()
        {
            var block = new SnowPlateBlock(78, BlockMaterial.Snow);
            block.SetHardness(0.1f).SetKeyName(LangResources.Blocks.Snow).SetTextureName("snow")
                .SetItemCategory(ItemCategory.Snow);
            return block;
        }

        public SoulSandBlock CreateSoulSandBlock()
        {
            var block = new SoulSandBlock(88);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.SoulSand).SetTextureName("soul_sand")
                .SetItemCategory(ItemCategory.SoulSand);
            return block;
        }

        public SpongeBlock CreateSpongeBlock()
        {
            var block = new SpongeBlock(19);
            block.SetHardness(0.6f).SetKeyName(LangResources.Blocks.Sponge)
                .SetItemCategory(ItemCategory.Sponge);
            return block;
        }

        public DoorBlock CreateSpruceDoorBlock()
        {
            var block = new DoorBlock(193, BlockMaterial.Wood, _audioController);
            block.SetHardness(3f).SetKeyName(LangResources.Blocks.SpruceDoor).SetTextureName("door_spruce")
                .SetItemCategory(ItemCategory.Doors).SetDontAddToPalette();
            return block;
        }

        public FenceBlock CreateSpruceFenceBlock()
        {
            var block = new FenceBlock(188);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.SpruceFence)
                .SetTextureName("fence_spruce").SetItemCategory(ItemCategory.Fences).SetFuelTime(300);
            return block;
        }

        public FenceGateBlock CreateSpruceFenceGateBlock()
        {
            var block = new FenceGateBlock(183);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.SpruceFenceGate)
                .SetTextureName("fence_gate_spruce").SetItemCategory(ItemCategory.FenceGates).SetFuelTime(300);
            return block;
        }

        public StairsBlock CreateSpruceWoodStairsBlock()
        {
            var block = new StairsBlock(134, BlockMaterial.Wood);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.SpruceWoodStairs)
                .SetTextureName("wood_spruce").SetItemCategory(ItemCategory.Stairs).SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Built as white. Stained glass and stained pane are also built white.
        /// </summary>
        public StainedClayBlock CreateStainedClayBlock()
        {
            var block = new StainedClayBlock(159);
            block.SetHardness(1.25f).SetResistance(7f).SetKeyName(LangResources.Blocks.StainedClayWhite)
                .SetTextureName("hardened_clay_stained").SetItemCategory(ItemCategory.ClayBlock);
            return block;
        }

        public StainedGlassBlock CreateStainedGlassBlock()
        {
            var block = new StainedGlassBlock(95);
            block.SetHardness(0.3f).SetKeyName(LangResources.Blocks.StainedGlassWhite)
                .SetTextureName("glass_stained").SetItemCategory(ItemCategory.StainedGlassBlock);
            return block;
        }

        public StainedGlassPane CreateStainedGlassPane()
        {
            var block = new StainedGlassPane(160);
            block.SetHardness(0.3f).SetKeyName(LangResources.Blocks.StainedPaneGlassWhite)
                .SetTextureName("glass_stained").SetItemCategory(ItemCategory.GlassPane);
            return block;
        }

        /// <summary>
        /// Standing and wall signs share the Sign key and "wood" texture. Their categories differ.
        /// </summary>
        public StandingSignBlock CreateStandingSignBlock()
        {
            var block = new StandingSignBlock(63, BlockMaterial.Wood);
            block.SetHardness(1f).SetKeyName(LangResources.Blocks.Sign).SetTextureName("wood")
                .SetItemCategory(ItemCategory.Sign).SetDontAddToPalette();
            return block;
        }

        public FlowingBlock CreateStillLavaBlock()
        {
            var block = new FlowingBlock(11, BlockMaterial.Lava);
            block.SetHardness(100f).SetKeyName(LangResources.Blocks.StillLava).SetTextureName("lava")
                .SetItemCategory(ItemCategory.Lava).SetDontAddToPalette();
            return block;
        }

        public FlowingBlock CreateStillWaterBlock()
        {
            var block = new FlowingBlock(9, BlockMaterial.Water);
            block.SetHardness(100f).SetKeyName(LangResources.Blocks.StillWater).SetTextureName("water")
                .SetItemCategory(ItemCategory.Water).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Hardness 1.5, below cobble's 2.
        /// </summary>
        public StoneBlock CreateStoneBlock()
        {
            var block = new StoneBlock(1);
            block.SetHardness(1.5f).SetResistance(10f).SetKeyName(LangResources.Blocks.StoneBlock)
                .SetItemCategory(ItemCategory.Stones);
            return block;
        }

        public StoneBrickBlock CreateStoneBrickBlock()
        {
            var block = new StoneBrickBlock(98);
            block.SetHardness(1.5f).SetResistance(10f).SetKeyName(LangResources.Blocks.StoneBrick)
                .SetItemCategory(ItemCategory.Stones);
            return block;
        }

        public StairsBlock CreateStoneBrickStairsBlock()
        {
            var block = new StairsBlock(109, BlockMaterial.Stone);
            block.SetHardness(1.5f).SetResistance(10f).SetKeyName(LangResources.Blocks.StoneBrickStairs)
                .SetTextureName("stone_brick").SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        public ButtonBlock CreateStoneButtonBlock()
        {
            var block = new ButtonBlock(77, BlockMaterial.Circuits);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.StoneButton).SetTextureName("stone")
                .SetItemCategory(ItemCategory.Buttons);
            return block;
        }

        public PressurePlateBlock CreateStonePressurePlateBlock()
        {
            var block = new PressurePlateBlock(70, BlockMaterial.Stone);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.StonePressurePlate)
                .SetTextureName("stone").SetItemCategory(ItemCategory.PressurePlates);
            return block;
        }

        public StairsBlock CreateStoneStairsBlock()
        {
            var block = new StairsBlock(67, BlockMaterial.Stone);
            block.SetHardness(2f).SetResistance(10f).SetKeyName(LangResources.Blocks.StoneStairs)
                .SetTextureName("cobble").SetItemCategory(ItemCategory.Stairs);
            return block;
        }

        public SugarCaneBlock CreateSugarCaneBlock()
        {
            var block = new SugarCaneBlock(83);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.SugarCane).SetTextureName("reeds")
                .SetItemCategory(ItemCategory.SugarCaneBlock).SetDontAddToPalette();
            return block;
        }

        public TNTBlock CreateTNTBlock()
        {
            var block = new TNTBlock(46);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.TNTBlock).SetItemCategory(ItemCategory.TNT);
            return block;
        }

        public TorchBlock CreateTorchBlock()
        {
            var block = new TorchBlock(50);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.Torch).SetTextureName("torch")
                .SetItemCategory(ItemCategory.Torch);
            return block;
        }

        public TrapDoorBlock CreateTrapDoorBlock()
        {
            var block = new TrapDoorBlock(96, BlockMaterial.Wood);
            block.SetHardness(3f).SetKeyName(LangResources.Blocks.TrapDoor).SetTextureName("trapdoor")
                .SetItemCategory(ItemCategory.TrapDoor).SetFuelTime(300);
            return block;
        }

        public TripwireBlock CreateTripwireBlock()
        {
            var block = new TripwireBlock(132, BlockMaterial.Circuits);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.TripwireHook).SetTextureName("tripwire")
                .SetItemCategory(ItemCategory.Tripwire).SetDontAddToPalette();
            return block;
        }

        public TripwireHookBlock CreateTripwireHookBlock()
        {
            var block = new TripwireHookBlock(131, BlockMaterial.Circuits);
            block.SetHardness(0f).SetKeyName(LangResources.Blocks.TripwireHook)
                .SetTextureName("tripwire_hook").SetItemCategory(ItemCategory.TripwireHook);
            return block;
        }

        /// <summary>
        /// TV, id 200: Iron material, no category, out of the palette.
        /// </summary>
        public Block CreateTvBlock()
        {
            var block = new Block(200, BlockMaterial.Iron);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.Rewarded).SetTextureName("tv")
                .SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Builds a block for any byte id with hardness 1.5, the "missing_block" texture, and no
        /// palette entry. A byte caps the id at 255.
        /// </summary>
        public Block CreateUnknownBlock(byte blockId)
        {
            var block = new Block(blockId, BlockMaterial.Stone);
            block.SetHardness(1.5f).SetKeyName(LangResources.Blocks.Unknown).SetTextureName("missing_block")
                .SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Vines take the biome colours.
        /// </summary>
        public VinesBlock CreateVinesBlock()
        {
            var block = new VinesBlock(106, _biomeColorService);
            block.SetHardness(0.2f).SetKeyName(LangResources.Blocks.Vines).SetTextureName("vine")
                .SetItemCategory(ItemCategory.Vines);
            return block;
        }

        public WallSignBlock CreateWallSignBlock()
        {
            var block = new WallSignBlock(68, BlockMaterial.Wood);
            block.SetHardness(1f).SetKeyName(LangResources.Blocks.Sign).SetTextureName("wood")
                .SetItemCategory(ItemCategory.WallSign).SetDontAddToPalette();
            return block;
        }

        public FlowingBlock CreateWaterBlock()
        {
            var block = new FlowingBlock(8, BlockMaterial.Water);
            block.SetHardness(100f).SetKeyName(LangResources.Blocks.Water).SetTextureName("water")
                .SetItemCategory(ItemCategory.Water).SetDontAddToPalette();
            return block;
        }

        public DoorBlock CreateWoodDoorBlock()
        {
            var block = new DoorBlock(64, BlockMaterial.Wood, _audioController);
            block.SetHardness(3f).SetKeyName(LangResources.Blocks.WoodenDoor).SetTextureName("door_wood")
                .SetItemCategory(ItemCategory.Doors).SetDontAddToPalette();
            return block;
        }

        /// <summary>
        /// Burns 100. The stone button, 77, has no fuel time.
        /// </summary>
        public ButtonBlock CreateWoodenButtonBlock()
        {
            var block = new ButtonBlock(143, BlockMaterial.Circuits);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.WoodButton).SetTextureName("wood")
                .SetItemCategory(ItemCategory.Buttons).SetFuelTime(100);
            return block;
        }

        /// <summary>
        /// Burns 300, the time most wooden blocks here share.
        /// </summary>
        public WoodenPlanksBlock CreateWoodenPlanksBlock()
        {
            var block = new WoodenPlanksBlock(5);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.WoodenPlanks)
                .SetItemCategory(ItemCategory.Planks).SetFuelTime(300);
            return block;
        }

        public PressurePlateBlock CreateWoodPressurePlateBlock()
        {
            var block = new PressurePlateBlock(72, BlockMaterial.Wood);
            block.SetHardness(0.5f).SetKeyName(LangResources.Blocks.WoodPressurePlate).SetTextureName("wood")
                .SetItemCategory(ItemCategory.PressurePlates).SetFuelTime(300);
            return block;
        }

        /// <summary>
        /// Burns 150, half a plank's 300. Unlike its double, 125, it is in the palette.
        /// </summary>
        public WoodSlabBlock CreateWoodSlabBlock()
        {
            var block = new WoodSlabBlock(126);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.OakWoodSlab)
                .SetItemCategory(ItemCategory.Slabs).SetFuelTime(150);
            return block;
        }

        public StairsBlock CreateWoodStairsBlock()
        {
            var block = new StairsBlock(53, BlockMaterial.Wood);
            block.SetHardness(2f).SetResistance(5f).SetKeyName(LangResources.Blocks.WoodStairs)
                .SetTextureName("wood").SetItemCategory(ItemCategory.Stairs).SetFuelTime(300);
            return block;
        }

        public WoolBlock CreateWoolBlock()
        {
            var block = new WoolBlock(35);
            block.SetHardness(0.8f).SetKeyName(LangResources.Blocks.Wool).SetTextureName("wool")
                .SetItemCategory(ItemCategory.Wool);
            return block;
        }

        /// <summary>
        /// The workbench, id 58, burns 300.
        /// </summary>
        public WorkbenchBlock CreateWorkbenchBlock()
        {
            var block = new WorkbenchBlock(58);
            block.SetHardness(2.5f).SetKeyName(LangResources.Blocks.WorkBench)
                .SetItemCategory(ItemCategory.WorkBench).SetFuelTime(300);
            return block;
        }
    }
}
