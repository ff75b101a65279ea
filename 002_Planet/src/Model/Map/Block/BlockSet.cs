using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Service.Localization;
using Planet.Service.Tools;

namespace Planet.Model.Map.Block
{
	/// <summary>
	/// Block catalogue indexed by id (0..255) and by name key. Built once in the constructor from
	/// the block factory; every block registers its textures and gets its builder there. Ids the
	/// server allows and no factory method makes are filled with unknown blocks, and validity is
	/// recomputed whenever protocol settings are initialized.
	/// </summary>
	public class BlockSet : IBlockSet
	{
		/// <summary>
		/// Blocks the aim, sight and projectile rays pass through: plants, torches, fire, redstone
		/// wire, tripwire and the portal, which have no collision box.
		/// </summary>
		public static readonly HashSet<byte> RayMissBlocks = new HashSet<byte>
		{
			6, 31, 32, 37, 38, 39, 40, 50, 51, 55, 59, 75, 76, 83, 90, 104, 105, 106, 115, 132, 141, 142, 175, 207
		};

		/// <summary>
		/// Blocks a player's name tag is seen through: the ray-miss blocks plus glass, panes, iron
		/// bars and leaves.
		/// </summary>
		public static readonly HashSet<byte> NamedBlocks = new HashSet<byte>(RayMissBlocks)
		{
			18, 20, 95, 101, 102, 160
		};

		/// <summary>
		/// Light level (0..15) given off by a glowing block, or by the item of that id held in
		/// hand (the lava bucket, 327).
		/// </summary>
		public static readonly Dictionary<int, byte> Luminous = new Dictionary<int, byte>
		{
			{ 10, 15 }, { 11, 15 }, { 39, 1 }, { 50, 14 }, { 51, 15 }, { 62, 13 }, { 74, 9 }, { 76, 7 },
			{ 89, 15 }, { 90, 11 }, { 91, 15 }, { 117, 1 }, { 138, 15 }, { 327, 15 }
		};

		private readonly IBlockBuilderFactory _blockBuilderFactory;
		private readonly IBlockFactory _blockFactory;
		private readonly Block[] _blocks = new Block[256];
		private readonly Dictionary<string, Block> _blocksByName = new Dictionary<string, Block>();
		private readonly IToolsService _toolsService;
		private IMap _map;

		public BlockSet(IBlockFactory blockFactory, IAtlasResources atlasResources, IBlockBuilderFactory blockBuilderFactory,
			ILocalizationService localizationService, IToolsService toolsService)
		{
			_blockFactory = blockFactory;
			AtlasResources = atlasResources;
			_blockBuilderFactory = blockBuilderFactory;
			_toolsService = toolsService;
			_toolsService.ProtocolSettingsInitialized += ToolsServiceOnProtocolSettingsInitialized;
			localizationService.LocalizationChanged += UpdateLocalization;

			Init();
			AddUnknownBlocks();
			UpdateLocalization();
			Validate();
		}

		public IAtlasResources AtlasResources { get; }
		public int BlocksCount => _blocks.Length;

		/// <summary>
		/// Out-of-range ids return null instead of throwing, same as an unregistered id.
		/// </summary>
		public Block this[int id] => id >= 0 && id < _blocks.Length ? _blocks[id] : null;

		/// <summary>
		/// Looks a block up by its name key; null when no block has that key.
		/// </summary>
		public Block this[string name]
		{
			get
			{
				Block block;
				return name != null && _blocksByName.TryGetValue(name, out block) ? block : null;
			}
		}

		public bool IsPresent(int id)
		{
			return this[id] != null;
		}

		public void SetMap(IMap map)
		{
			_map = map;
			foreach (var block in _blocks)
				block?.SetMap(map);
		}

		/// <summary>
		/// A duplicate id throws, so two factory methods can never share one.
		/// </summary>
		private void Add(Block block)
		{
			if (_blocks[block.Id] != null)
				throw new System.InvalidOperationException("There is already such block id in the set. ID: " + block.Id);

			block.RegisterTexture(AtlasResources);
			block.InitBuilder(_blockBuilderFactory);
			if (_map != null)
				block.SetMap(_map);
			_blocks[block.Id] = block;
			// The first block registered under a key keeps it (the two redstone torches share one).
			if (!string.IsNullOrEmpty(block.KeyName) && !_blocksByName.ContainsKey(block.KeyName))
				_blocksByName.Add(block.KeyName, block);
		}

		/// <summary>
		/// Ids the server allows that no factory method makes become unknown blocks, so their
		/// data is still drawn and opened.
		/// </summary>
		private void AddUnknownBlocks()
		{
			var validBlockTypes = _toolsService.SetupProtocolSettings?.ValidBlockTypes;
			if (validBlockTypes == null)
				return;

			foreach (var id in validBlockTypes)
			{
				if (id > 0 && id < _blocks.Length && _blocks[id] == null)
				{
					var block = _blockFactory.CreateUnknownBlock((byte) id);
					Add(block);
					block.UpdateLocalization();
				}
			}
		}

		private void Init()
		{
			// The stub block stands for the cells of chunks that are not loaded; the single-player
			// block decorators register one for it.
			Add(_blockFactory.CreateUnknownBlock((byte) Planet.Enums.BlocksList.StubBlock).SetBlockUnbreakable());
			Add(_blockFactory.CreateActiveFurnaceBlock());
			Add(_blockFactory.CreateAnvilBlock());
			Add(_blockFactory.CreateBarrierBlock());
			Add(_blockFactory.CreateBeaconBlock());
			Add(_blockFactory.CreateBedBlock());
			Add(_blockFactory.CreateBedrockBlock());
			Add(_blockFactory.CreateBeetrootBlock());
			Add(_blockFactory.CreateBirchDoorBlock());
			Add(_blockFactory.CreateBirchFenceBlock());
			Add(_blockFactory.CreateBirchFenceGateBlock());
			Add(_blockFactory.CreateBirchWoodStairsBlock());
			Add(_blockFactory.CreateBoneBlock());
			Add(_blockFactory.CreateBookshelfBlock());
			Add(_blockFactory.CreateBrewingStandBlock());
			Add(_blockFactory.CreateBrickBlock());
			Add(_blockFactory.CreateBrickStairsBlock());
			Add(_blockFactory.CreateBrownMushroomBlock());
			Add(_blockFactory.CreateCactusBlock());
			Add(_blockFactory.CreateCakeBlock());
			Add(_blockFactory.CreateCarpetBlock());
			Add(_blockFactory.CreateCarrotBlock());
			Add(_blockFactory.CreateCauldronBlock());
			Add(_blockFactory.CreateChestBlock());
			Add(_blockFactory.CreateClayBlock());
			Add(_blockFactory.CreateCoalOreBlock());
			Add(_blockFactory.CreateCobbleBlock());
			Add(_blockFactory.CreateCobbleStoneWallBlock());
			Add(_blockFactory.CreateCobwebBlock());
			Add(_blockFactory.CreateCommandBlock());
			Add(_blockFactory.CreateCropsBlock());
			Add(_blockFactory.CreateDandelionBlock());
			Add(_blockFactory.CreateDeadBushBlock());
			Add(_blockFactory.CreateDiamondBlock());
			Add(_blockFactory.CreateDiamondOreBlock());
			Add(_blockFactory.CreateDirtBlock());
			Add(_blockFactory.CreateDirtWithGrassBlock());
			Add(_blockFactory.CreateDispenserBlock());
			Add(_blockFactory.CreateDoublePlantBlock());
			Add(_blockFactory.CreateDoubleRedSandstoneSlabBlock());
			Add(_blockFactory.CreateDoubleSlabBlock());
			Add(_blockFactory.CreateDoubleWoodSlabBlock());
			Add(_blockFactory.CreateDropperBlock());
			Add(_blockFactory.CreateEmeraldBlock());
			Add(_blockFactory.CreateEmeraldOreBlock());
			Add(_blockFactory.CreateFarmlandBlock());
			Add(_blockFactory.CreateFenceBlock());
			Add(_blockFactory.CreateFenceGateBlock());
			Add(_blockFactory.CreateFireBlock());
			Add(_blockFactory.CreateFlowerPotBlock());
			Add(_blockFactory.CreateFurnaceBlock());
			Add(_blockFactory.CreateGlassBlock());
			Add(_blockFactory.CreateGlassPaneBlock());
			Add(_blockFactory.CreateGlowStoneBlock());
			Add(_blockFactory.CreateGoldBlock());
			Add(_blockFactory.CreateGoldOreBlock());
			Add(_blockFactory.CreateGrassBlock());
			Add(_blockFactory.CreateGrassPathBlock());
			Add(_blockFactory.CreateGravelBlock());
			Add(_blockFactory.CreateHardenedClayBlock());
			Add(_blockFactory.CreateHayBaleBlock());
			Add(_blockFactory.CreateHeadBlock());
			Add(_blockFactory.CreateHugeBrownMushroomBlock());
			Add(_blockFactory.CreateHugeRedMushroomBlock());
			Add(_blockFactory.CreateIceBlock());
			Add(_blockFactory.CreateIronBarsBlock());
			Add(_blockFactory.CreateIronBlock());
			Add(_blockFactory.CreateIronDoorBlock());
			Add(_blockFactory.CreateIronOreBlock());
			Add(_blockFactory.CreateIronTrapDoorBlock());
			Add(_blockFactory.CreateJackOLanternBlock());
			Add(_blockFactory.CreateJukeBoxBlock());
			Add(_blockFactory.CreateJungleDoorBlock());
			Add(_blockFactory.CreateJungleFenceBlock());
			Add(_blockFactory.CreateJungleFenceGateBlock());
			Add(_blockFactory.CreateJungleWoodStairsBlock());
			Add(_blockFactory.CreateLadderBlock());
			Add(_blockFactory.CreateLapisLazuliBlock());
			Add(_blockFactory.CreateLapisLazuliOreBlock());
			Add(_blockFactory.CreateLavaBlock());
			Add(_blockFactory.CreateLeavesBlock());
			Add(_blockFactory.CreateLeverBlock());
			Add(_blockFactory.CreateLilyPadBlock());
			Add(_blockFactory.CreateLitRedstoneOreBlock());
			Add(_blockFactory.CreateLogBlock());
			Add(_blockFactory.CreateLuckyBlock());
			Add(_blockFactory.CreateMelonBlock());
			Add(_blockFactory.CreateMelonStemBlock());
			Add(_blockFactory.CreateMobSpawnerBlock());
			Add(_blockFactory.CreateMonsterEggBlock());
			Add(_blockFactory.CreateMossStoneBlock());
			Add(_blockFactory.CreateMyceliumBlock());
			Add(_blockFactory.CreateNetherBrickBlock());
			Add(_blockFactory.CreateNetherBrickStairsBlock());
			Add(_blockFactory.CreateNetherrackBlock());
			Add(_blockFactory.CreateNoteBlock());
			Add(_blockFactory.CreateObsidianBlock());
			Add(_blockFactory.CreatePoppyBlock());
			Add(_blockFactory.CreatePortalBlock());
			Add(_blockFactory.CreatePotatoBlock());
			Add(_blockFactory.CreatePrismarineBlock());
			Add(_blockFactory.CreatePrivateChestBlock());
			Add(_blockFactory.CreatePumpkinBlock());
			Add(_blockFactory.CreatePumpkinStemBlock());
			Add(_blockFactory.CreateQuartzBlock());
			Add(_blockFactory.CreateQuartzStairsBlock());
			Add(_blockFactory.CreateRedMushroomBlock());
			Add(_blockFactory.CreateRedSandStoneBlock());
			Add(_blockFactory.CreateRedSandstoneSlabBlock());
			Add(_blockFactory.CreateRedSandstoneStairsBlock());
			Add(_blockFactory.CreateRedstoneBlock());
			Add(_blockFactory.CreateRedstoneOreBlock());
			Add(_blockFactory.CreateRedstoneTorchOffBlock());
			Add(_blockFactory.CreateRedstoneTorchOnBlock());
			Add(_blockFactory.CreateRedstoneWireBlock());
			Add(_blockFactory.CreateSandBlock());
			Add(_blockFactory.CreateSandStoneBlock());
			Add(_blockFactory.CreateSandstoneStairsBlock());
			Add(_blockFactory.CreateSaplingBlock());
			Add(_blockFactory.CreateSlabBlock());
			Add(_blockFactory.CreateSlimeBlock());
			Add(_blockFactory.CreateSnowBlock());
			Add(_blockFactory.CreateSnowPlateBlock());
			Add(_blockFactory.CreateSoulSandBlock());
			Add(_blockFactory.CreateSpongeBlock());
			Add(_blockFactory.CreateSpruceDoorBlock());
			Add(_blockFactory.CreateSpruceFenceBlock());
			Add(_blockFactory.CreateSpruceFenceGateBlock());
			Add(_blockFactory.CreateSpruceWoodStairsBlock());
			Add(_blockFactory.CreateStainedClayBlock());
			Add(_blockFactory.CreateStainedGlassBlock());
			Add(_blockFactory.CreateStainedGlassPane());
			Add(_blockFactory.CreateStandingSignBlock());
			Add(_blockFactory.CreateStillLavaBlock());
			Add(_blockFactory.CreateStillWaterBlock());
			Add(_blockFactory.CreateStoneBlock());
			Add(_blockFactory.CreateStoneBrickBlock());
			Add(_blockFactory.CreateStoneBrickStairsBlock());
			Add(_blockFactory.CreateStoneButtonBlock());
			Add(_blockFactory.CreateStonePressurePlateBlock());
			Add(_blockFactory.CreateStoneStairsBlock());
			Add(_blockFactory.CreateSugarCaneBlock());
			Add(_blockFactory.CreateTNTBlock());
			Add(_blockFactory.CreateTorchBlock());
			Add(_blockFactory.CreateTrapDoorBlock());
			Add(_blockFactory.CreateTripwireBlock());
			Add(_blockFactory.CreateTripwireHookBlock());
			Add(_blockFactory.CreateTvBlock());
			Add(_blockFactory.CreateVinesBlock());
			Add(_blockFactory.CreateWallSignBlock());
			Add(_blockFactory.CreateWaterBlock());
			Add(_blockFactory.CreateWoodDoorBlock());
			Add(_blockFactory.CreateWoodenButtonBlock());
			Add(_blockFactory.CreateWoodenPlanksBlock());
			Add(_blockFactory.CreateWoodPressurePlateBlock());
			Add(_blockFactory.CreateWoodSlabBlock());
			Add(_blockFactory.CreateWoodStairsBlock());
			Add(_blockFactory.CreateWoolBlock());
			Add(_blockFactory.CreateWorkbenchBlock());
		}

		private void ToolsServiceOnProtocolSettingsInitialized()
		{
			AddUnknownBlocks();
			Validate();
		}

		private void UpdateLocalization()
		{
			foreach (var block in _blocks)
				block?.UpdateLocalization();
		}

		/// <summary>
		/// A block is valid when the server lists its id among the allowed block types.
		/// </summary>
		private void Validate()
		{
			var validBlockTypes = _toolsService.SetupProtocolSettings?.ValidBlockTypes;
			foreach (var block in _blocks)
				block?.SetValidState(validBlockTypes != null && validBlockTypes.Contains(block.Id));
		}
	}
}
