/*
 * Builds a registry of items indexed by id, 0 to 6000. The constructor runs Init, which first
 * wraps blocks from the block set as items through AddBlockSet and then adds factory-made items
 * through AddItem. Init then attaches the mesh builder to every item. After that the constructor
 * localizes each item, groups item ids by category, and marks each item valid or invalid against
 * the protocol settings from the tools service. The validity pass runs again when the tools
 * service reports that protocol settings are initialized. Localization runs again whenever the
 * localization service reports a change, and ItemsLocalizationUpdated is raised after each run.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Item.Data;
using Planet.Service.Localization;
using Planet.Service.Tools;
using Planet.Tools.Extensions;

namespace Planet.Model.Map.Item
{
	public class ItemSet : IItemSet
	{
		private readonly IBlockSet _blockSet;
		private readonly IItemFactory _itemFactory;
		private readonly IItemMeshBuilder _itemMeshBuilder;
		private readonly IToolsService _toolsService;
		/// <summary>
		/// 6001 slots, so ids 0 to 6000 fit; an id above that makes the array write in AddItem or
		/// AddBlockSet throw IndexOutOfRangeException.
		/// </summary>
		private readonly Item[] _items = new Item[6001];

		public ItemSet(IItemFactory itemFactory, IBlockSet blockSet, IItemMeshBuilder itemMeshBuilder, ILocalizationService localizationService, IToolsService toolsService)
		{
			_itemFactory = itemFactory;
			_blockSet = blockSet;
			_itemMeshBuilder = itemMeshBuilder;
			_toolsService = toolsService;
			// Subscribed before Init so later protocol settings re-run the same validity pass used
			// at the end of construction.
			_toolsService.ProtocolSettingsInitialized += ToolsServiceOnProtocolSettingsInitialized;
			
			localizationService.LocalizationChanged += LocalizationServiceOnLocalizationChanged;

			// Must run before localization and the category and validity loops, since all of them
			// read the filled array.
			Init();
			
			// Handlers cannot be attached from outside while the constructor is still running, so
			// here this call only localizes the items.
			UpdateLocalization();

			// One empty list per enum value, so the next loop can index by any defined
			// ItemCategory without a missing key.
			foreach (ItemCategory category in Enum.GetValues(typeof(ItemCategory)))
			{
				ItemsByCategories.Add(category, new List<int>());
			}
			// Walks slots in ascending order, so each category list holds ids sorted low to high.
			for (int i = 0; i < _items.Length; i++)
			{
				Item item = _items[i];
				if (item != null)
					ItemsByCategories[item.ItemCategory].Add(item.Id);
			}

			// Overrides any validity state set earlier in AddBlockSet and AddItem with the result
			// of ValidateItem.
			for (int i = 0; i < _items.Length; i++)
			{
				Item item = _items[i];
				if (item == null) 
					continue;
				
				bool isValid = ValidateItem(item);
				_items[item.Id].SetValidState(isValid);
			}
		}

		/// <summary> <para> Occurs when a item localization was updated.</para> </summary>
		public event Action ItemsLocalizationUpdated;

		/// <summary>
		/// Returns null for a negative id, an id of 6001 or more, or an empty slot;
		/// ItemStackFactory relies on that null to build a placeholder item.
		/// </summary>
		public Item this[int id] => id >= 0 && id < _items.Length ? _items[id] : null;
		public Dictionary<ItemCategory, List<int>> ItemsByCategories { get; } = new Dictionary<ItemCategory, List<int>>(new EnumExtensions.ItemCategoryComparer());

		#region Events

		private void LocalizationServiceOnLocalizationChanged()
		{
			UpdateLocalization();
		}
		
		private void ToolsServiceOnProtocolSettingsInitialized()
		{
			for (int i = 0; i < _items.Length; i++)
			{
				Item item = _items[i];
				if (item == null)
					continue;

				bool isValid = ValidateItem(item);
				_items[item.Id].SetValidState(isValid);
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// The explicit entries come first because the default loop below fills only slots that are
		/// still null, so these special item classes and fuel times are not overwritten.
		/// </summary>
		private void AddBlockSet()
		{
			_items[44] = new ItemSlab(44, 43, _blockSet).SetKeyName(_blockSet[44].GetName());
			_items[85] = new ItemBlock(85, _blockSet).SetKeyName(_blockSet[85].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[188] = new ItemBlock(188, _blockSet).SetKeyName(_blockSet[188].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[189] = new ItemBlock(189, _blockSet).SetKeyName(_blockSet[189].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[190] = new ItemBlock(190, _blockSet).SetKeyName(_blockSet[190].GetName()).SetFuelTime(300);
			_items[107] = new ItemBlock(107, _blockSet).SetKeyName(_blockSet[107].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[183] = new ItemBlock(183, _blockSet).SetKeyName(_blockSet[183].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[184] = new ItemBlock(184, _blockSet).SetKeyName(_blockSet[184].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[185] = new ItemBlock(185, _blockSet).SetKeyName(_blockSet[185].GetName()).SetFuelTime(300).SetIsBlock(false);
			_items[53] = new ItemStairs(53, _blockSet).SetKeyName(_blockSet[53].GetName()).SetFuelTime(300);
			_items[67] = new ItemStairs(67, _blockSet).SetKeyName(_blockSet[67].GetName());
			_items[108] = new ItemStairs(108, _blockSet).SetKeyName(_blockSet[108].GetName());
			_items[114] = new ItemStairs(114, _blockSet).SetKeyName(_blockSet[114].GetName());
			_items[109] = new ItemStairs(109, _blockSet).SetKeyName(_blockSet[109].GetName());
			_items[128] = new ItemStairs(128, _blockSet).SetKeyName(_blockSet[128].GetName());
			_items[134] = new ItemStairs(134, _blockSet).SetKeyName(_blockSet[134].GetName()).SetFuelTime(300);
			_items[135] = new ItemStairs(135, _blockSet).SetKeyName(_blockSet[135].GetName()).SetFuelTime(300);
			_items[136] = new ItemStairs(136, _blockSet).SetKeyName(_blockSet[136].GetName()).SetFuelTime(300);
			_items[180] = new ItemStairs(180, _blockSet).SetKeyName(_blockSet[180].GetName());
			_items[156] = new ItemStairs(156, _blockSet).SetKeyName(_blockSet[156].GetName());
			// Fuel time 150, half the 300 used for the other wooden entries above.
			_items[126] = new ItemSlab(126, 125, _blockSet).SetKeyName(_blockSet[126].GetName()).SetFuelTime(150);
			_items[111] = new ItemLilyPad(111, _blockSet).SetKeyName(_blockSet[111].GetName());
			_items[139] = new ItemBlock(139, _blockSet).SetKeyName(_blockSet[139].GetName()).SetIsBlock(false);
			_items[182] = new ItemSlab(182, 181, _blockSet).SetKeyName(_blockSet[182].GetName());
			// Trapdoors take their fuel time from the block instead of a fixed value.
			_items[96] = new ItemTrapDoor(96, _blockSet).SetKeyName(_blockSet[96].GetName()).SetFuelTime(_blockSet[96].FuelTime);
			_items[167] = new ItemTrapDoor(167, _blockSet).SetKeyName(_blockSet[167].GetName()).SetFuelTime(_blockSet[167].FuelTime);
			_items[160] = new ItemBlock(160, _blockSet);
			_items[138] = new ItemBlock(138, _blockSet).SetKeyName(_blockSet[138].GetName()).SetIsBlock(false);
			_items[145] = new ItemAnvil(145, _blockSet).SetKeyName(_blockSet[145].GetName()).SetIsBlock(false);
			_items[69] = new ItemLever(69, _blockSet).SetKeyName(_blockSet[69].GetName());
			_items[158] = new DirectionalItemBlock(158, _blockSet).SetKeyName(_blockSet[158].GetName()).SetIsBlock(false);
			_items[23] = new DirectionalItemBlock(23, _blockSet).SetKeyName(_blockSet[23].GetName()).SetIsBlock(false);
			_items[78] = new ItemSnowPlate(78, _blockSet).SetKeyName(_blockSet[78].GetName()).SetIsBlock(false);
			// Takes key name and fuel time from its block but is hidden from the palette.
			_items[137] = InitDefaultItemBlock(new ItemBlock(137, _blockSet)).SetDontAddToPalette(true);
			_items[81] = new ItemCactus(81, _blockSet).SetKeyName(_blockSet[81].GetName()).SetIsBlock(false);

			// Indexes by block.Id, not the loop counter, and skips blocks marked DontAddToPalette
			// as well as ids already filled above.
			for (int id = 0; id < _blockSet.BlocksCount; id++)
			{
				var block = _blockSet[id];
				if (block != null && _items[block.Id] == null && block.DontAddToPalette == false)
					_items[block.Id] = InitDefaultItemBlock(new ItemBlock(block.Id, _blockSet));
			}
			
			// Slots with no block at the same index get validity only from ValidItemTypes; the
			// constructor's later ValidateItem pass replaces this state.
			for (int i = 0; i < _items.Length; i++)
			{
				if(_blockSet[i] == null && _items[i] != null)
					_items[i].SetValidState(_toolsService.SetupProtocolSettings.ValidItemTypes.Contains(i));
			}
			
			// Set after both loops, so it replaces whatever the default loop placed at 397; it
			// wraps block 144, goes into the Head category and stays off the palette.
			_items[397] = new ItemBlock(397, 144, _blockSet).SetItemCategory(ItemCategory.Head).SetDontAddToPalette(true);
		}

		/// <summary>
		/// Null results from the factory are ignored. An id already taken, including by a block
		/// item from AddBlockSet, throws. The texture is registered before the item is stored, and
		/// the item is marked invalid when its block id is not in ValidBlockTypes.
		/// </summary>
		private void AddItem(Item item)
		{
			if (item == null)
				return;
			
			if (_items[item.Id] != null)
				throw new InvalidOperationException("There is already such item id in the set. ID: " + item.Id);

			item.RegisterTexture(_blockSet.AtlasResources);
			_items[item.Id] = item;
			
			
			if (!_toolsService.SetupProtocolSettings.ValidBlockTypes.Contains(item.BlockId))
			{
				_items[item.Id].SetValidState(false);
			}
		}

		/// <summary>
		/// Block items are added before factory items, so a factory item whose id matches a block
		/// item throws in AddItem.
		/// </summary>
		private void Init()
		{
			AddBlockSet();
			AddItem(_itemFactory.CreateShears());
			AddItem(_itemFactory.CreateBow());
			AddItem(_itemFactory.CreateFishingRod());
			AddItem(_itemFactory.CreateArrow());
			AddItem(_itemFactory.CreateSnowball());
			AddItem(_itemFactory.CreateFireball());
			AddItem(_itemFactory.CreateWoodSword());
			AddItem(_itemFactory.CreateWoodShovel());
			AddItem(_itemFactory.CreateWoodPickaxe());
			AddItem(_itemFactory.CreateWoodAxe());
			AddItem(_itemFactory.CreateWoodHoe());
			AddItem(_itemFactory.CreateStoneSword());
			AddItem(_itemFactory.CreateStoneShovel());
			AddItem(_itemFactory.CreateStonePickAxe());
			AddItem(_itemFactory.CreateStoneAxe());
			AddItem(_itemFactory.CreateStoneHoe());
			AddItem(_itemFactory.CreateIronSword());
			AddItem(_itemFactory.CreateIronShovel());
			AddItem(_itemFactory.CreateIronPickAxe());
			AddItem(_itemFactory.CreateIronAxe());
			AddItem(_itemFactory.CreateIronHoe());
			AddItem(_itemFactory.CreateGoldSword());
			AddItem(_itemFactory.CreateGoldShovel());
			AddItem(_itemFactory.CreateGoldPickAxe());
			AddItem(_itemFactory.CreateGoldAxe());
			AddItem(_itemFactory.CreateGoldHoe());
			AddItem(_itemFactory.CreateDiamondSword());
			AddItem(_itemFactory.CreateDiamondShovel());
			AddItem(_itemFactory.CreateDiamondPickAxe());
			AddItem(_itemFactory.CreateDiamondAxe());
			AddItem(_itemFactory.CreateDiamondHoe());
			AddItem(_itemFactory.CreateWoodDoorItem());
			AddItem(_itemFactory.CreateIronDoorItem());
			AddItem(_itemFactory.CreateSpruceDoorItem());
			AddItem(_itemFactory.CreateBirchDoorItem());
			AddItem(_itemFactory.CreateJungleDoorItem());
			AddItem(_itemFactory.CreateBedItem());
			AddItem(_itemFactory.CreateStick());
			AddItem(_itemFactory.CreateIronIngot());
			AddItem(_itemFactory.CreateGoldIngot());
			AddItem(_itemFactory.CreateDiamondIngot());
			AddItem(_itemFactory.CreateCake());
			AddItem(_itemFactory.CreateCoal());
			AddItem(_itemFactory.CreateRawBeef());
			AddItem(_itemFactory.CreateRawRabbit());
			AddItem(_itemFactory.CreateRabbitHide());
			AddItem(_itemFactory.CreateRawPorkchop());
			AddItem(_itemFactory.CreateRottenFlesh());
			AddItem(_itemFactory.CreateSteak());
			AddItem(_itemFactory.CreateApple());
			AddItem(_itemFactory.CreateGoldenApple());
			AddItem(_itemFactory.CreateMushroomStew());
			AddItem(_itemFactory.CreateRabbitStew());
			AddItem(_itemFactory.CreateSugar());
			AddItem(_itemFactory.CreatePumpkinPie());
			AddItem(_itemFactory.CreateCookedPorkchop());
			AddItem(_itemFactory.CreateEgg());
			AddItem(_itemFactory.CreateSpawnEgg());
			AddItem(_itemFactory.CreateSugarCane());
			AddItem(_itemFactory.CreateBread());
			AddItem(_itemFactory.CreateRawChicken());
			AddItem(_itemFactory.CreateCookedChicken());
			AddItem(_itemFactory.CreateRawMutton());
			AddItem(_itemFactory.CreateCookedMutton());
			AddItem(_itemFactory.CreateCarrot());
			AddItem(_itemFactory.CreatePotato());
			AddItem(_itemFactory.CreateCookedPotato());
			AddItem(_itemFactory.CreateCookedRabbit());
			AddItem(_itemFactory.CreatePoisonousPotato());
			AddItem(_itemFactory.CreateSpiderEye());
			AddItem(_itemFactory.CreateMelon());
			AddItem(_itemFactory.CreateLeatherHelmet());
			AddItem(_itemFactory.CreateLeatherChestPlate());
			AddItem(_itemFactory.CreateLeatherLeggins());
			AddItem(_itemFactory.CreateLeatherBoots());
			AddItem(_itemFactory.CreateGoldHelmet());
			AddItem(_itemFactory.CreateGoldChestPlate());
			AddItem(_itemFactory.CreateGoldLeggins());
			AddItem(_itemFactory.CreateGoldBoots());
			AddItem(_itemFactory.CreateChainHelmet());
			AddItem(_itemFactory.CreateChainChestPlate());
			AddItem(_itemFactory.CreateChainLeggins());
			AddItem(_itemFactory.CreateChainBoots());
			AddItem(_itemFactory.CreateIronHelmet());
			AddItem(_itemFactory.CreateIronChestPlate());
			AddItem(_itemFactory.CreateIronLeggins());
			AddItem(_itemFactory.CreateIronBoots());
			AddItem(_itemFactory.CreateDiamondHelmet());
			AddItem(_itemFactory.CreateDiamondChestPlate());
			AddItem(_itemFactory.CreateDiamondLeggins());
			AddItem(_itemFactory.CreateDiamondBoots());
			AddItem(_itemFactory.CreateLeatherItem());
			AddItem(_itemFactory.CreateSeeds());
			AddItem(_itemFactory.CreateWheat());
			AddItem(_itemFactory.CreatePumpkinSeeds());
			AddItem(_itemFactory.CreateMelonSeeds());
			AddItem(_itemFactory.CreateBucketEmpty());
			AddItem(_itemFactory.CreateBucketWater());
			AddItem(_itemFactory.CreateBucketLava());
			AddItem(_itemFactory.CreateBucketMilk());
			AddItem(_itemFactory.CreateFeather());
			AddItem(_itemFactory.CreateString());
			AddItem(_itemFactory.CreateDye());
			AddItem(_itemFactory.CreateBrick());
			AddItem(_itemFactory.CreateClay());
			AddItem(_itemFactory.CreateBone());
			AddItem(_itemFactory.CreateBowl());
			AddItem(_itemFactory.CreateCauldron());
			AddItem(_itemFactory.CreateBlazePowder());
			AddItem(_itemFactory.CreateGlassBottle());
			AddItem(_itemFactory.CreatePotion());
			AddItem(_itemFactory.CreateSplash());
			AddItem(_itemFactory.CreateBrewingStand());
			AddItem(_itemFactory.CreateNetherWart());
			AddItem(_itemFactory.CreateGhastTear());
			AddItem(_itemFactory.CreateRabbitFoot());
			AddItem(_itemFactory.CreateMagmaCream());
			AddItem(_itemFactory.CreateFermentedSpiderEye());
			AddItem(_itemFactory.CreateGoldenCarrot());
			AddItem(_itemFactory.CreateGlisteringMelon());
			AddItem(_itemFactory.CreateGoldNugget());
			AddItem(_itemFactory.CreateSlimeball());
			AddItem(_itemFactory.CreateRedstoneDust());
			AddItem(_itemFactory.CreateGlowstoneDust());
			AddItem(_itemFactory.CreateFish());
			AddItem(_itemFactory.CreateCookedFish());
			AddItem(_itemFactory.CreateFlint());
			AddItem(_itemFactory.CreateFlintAndSteel());
			AddItem(_itemFactory.CreateBlazeRod());
			AddItem(_itemFactory.CreateGunpowder());
			AddItem(_itemFactory.CreateBeetrootSeeds());
			AddItem(_itemFactory.CreateBeetroot());
			AddItem(_itemFactory.CreateBeetrootSoup());
			AddItem(_itemFactory.CreateCookie());
			AddItem(_itemFactory.CreateSign());
			AddItem(_itemFactory.CreateElytra());
			AddItem(_itemFactory.CreateFlowerPot());
			AddItem(_itemFactory.CreateHomePoint());
			AddItem(_itemFactory.CreateCrossbow());
			// Every non-null slot gets the mesh builder, including block items placed by
			// AddBlockSet.
			foreach (var item in _items)
				item?.InitBuilder(_itemMeshBuilder);
		}

		/// <summary>
		/// Copies key name and fuel time from the wrapped block and returns the same instance for
		/// chaining.
		/// </summary>
		private ItemBlock InitDefaultItemBlock(ItemBlock itemBlock)
		{
			itemBlock.SetKeyName(itemBlock.Block.KeyName).SetFuelTime(itemBlock.Block.FuelTime);
			return itemBlock;
		}

		private void OnItemsLocalizationUpdated()
		{
			ItemsLocalizationUpdated?.Invoke();
		}
		
		/// <summary>
		/// Localizes every item first and raises ItemsLocalizationUpdated once at the end, so
		/// handlers see a fully updated set.
		/// </summary>
		private void UpdateLocalization()
		{
            for (int i = 0; i < _items.Length; i++)
			{
				Item item = _items[i];
				if (item == null)
					continue;
				item.UpdateLocalization();
			}
			OnItemsLocalizationUpdated();
		}
		
		/// <summary>
		/// When Id equals BlockId, only the item id must be listed in ValidItemTypes. Otherwise
		/// both lists must match: an item with Id 324 and BlockId 64 is valid only if 324 is in
		/// ValidItemTypes and 64 is in ValidBlockTypes.
		/// </summary>
		private bool ValidateItem(Item item)
		{
			if (item.Id != item.BlockId)
				return _toolsService.SetupProtocolSettings.ValidItemTypes.Contains(item.Id) && _toolsService.SetupProtocolSettings.ValidBlockTypes.Contains(item.BlockId);
				
			return _toolsService.SetupProtocolSettings.ValidItemTypes.Contains(item.Id);
		}
		
		#endregion
	}
}
