/*
 * Builds the game's item objects. Each public method constructs one concrete Item subtype from a
 * literal first number, then configures it through a chain of setters before returning it as Item.
 * The setters cover the LangResources.Items key name, the palette flag, the texture name and the
 * category, and where they apply, food, potion-ingredient, unstackable or fuel-time settings.
 * Nothing is cached, so every call runs `new` and hands back a freshly built object. The only
 * shared state is the audio controller taken by the constructor, and only the water bucket
 * receives it. The methods do not depend on each other and can be called in any order.
 */
using Planet.Controller.Audio;
using Planet.Enums;
using Planet.Model.Map.Item.Data;

namespace Planet.Model.Map.Item
{
    /// <summary>
    /// Implements IItemFactory with one Create method per item. Inside each chain, every setter's
    /// return value is the receiver of the next call, and the last call's value is what the caller
    /// gets. A setter added mid-chain must therefore be available on whatever the preceding call
    /// returns. The first numbers passed to the constructors are all different across this class,
    /// so a new method should pick a number not already used here.
    /// </summary>
    internal class ItemFactory : IItemFactory
    {
        /// <summary>
        /// Stores the controller without a null check. Whatever is passed, null included, is handed
        /// unchanged to every ItemBucket that CreateBucketWater builds. No other method reads it,
        /// so the remaining factories work even when the controller is null.
        /// </summary>
        public ItemFactory(IAudioController audioController)
        {
            _audioController = audioController;
        }

        /// <summary>
        /// Readonly, so it cannot be replaced after construction, and all water buckets from one
        /// factory share this controller. CreateBucketWater is its sole reader.
        /// </summary>
        private readonly IAudioController _audioController;

        /// <summary>
        /// Uses the plain Item base type with only display settings plus SetFood. Bread, steak,
        /// beetroot and the raw and cooked meats follow the same pattern, some with an extra
        /// category.
        /// </summary>
        public Item CreateApple()
        {
            return new Item(260).SetKeyName(LangResources.Items.Apple)
                .SetDontAddToPalette(true)
                .SetTextureName("apple")
                .SetFood();
        }

        /// <summary>
        /// Shares ToolMaterial.Wood and the BowAndArrows category with CreateBow, so both are
        /// grouped together. Unlike the five wooden tools, it sets no fuel time.
        /// </summary>
        public Item CreateArrow()
        {
            return new ItemArrow(262, ToolMaterial.Wood).SetKeyName(LangResources.Items.Arrow)
                .SetDontAddToPalette(true)
                .SetTextureName("arrow")
                .SetItemCategory(ItemCategory.BowAndArrows);
        }

        /// <summary>
        /// One of exactly six items marked unstackable in this factory. The others are beetroot
        /// soup, the milk bucket, cake, mushroom stew and rabbit stew.
        /// </summary>
        public Item CreateBedItem()
        {
            return new ItemBed(355).SetKeyName(LangResources.Items.Bed)
                .SetDontAddToPalette(true)
                .SetTextureName("bed_item")
                .SetUnstackable();
        }

        /// <summary>
        /// The raw vegetable is only food. The soup from CreateBeetrootSoup adds its own category
        /// and the unstackable flag.
        /// </summary>
        public Item CreateBeetroot()
        {
            return new Item(434).SetKeyName(LangResources.Items.Beetroot)
                .SetDontAddToPalette(true)
                .SetTextureName("beetroot")
                .SetFood();
        }

        /// <summary>
        /// ItemSeeds takes a second number after the first. The same two-number form is used for
        /// beetroot, melon, pumpkin and wheat seeds, nether wart and sugar cane. Each of these has
        /// its own pair, so a new seed item needs both values chosen.
        /// </summary>
        public Item CreateBeetrootSeeds()
        {
            return new ItemSeeds(435, 207).SetKeyName(LangResources.Items.BeetrootSeeds)
                .SetDontAddToPalette(true)
                .SetTextureName("beetroot_seed");
        }

        /// <summary>
        /// Chains category, SetUnstackable and SetFood in the same order as mushroom and rabbit
        /// stew, which makes the three stews configured alike.
        /// </summary>
        public Item CreateBeetrootSoup()
        {
            return new Item(436).SetKeyName(LangResources.Items.BeetrootSoup)
                .SetDontAddToPalette(true)
                .SetTextureName("beetroot_soup")
                .SetItemCategory(ItemCategory.BeetrootSoup)
                .SetUnstackable()
                .SetFood();
        }

        /// <summary>
        /// The door pattern is shared by all five door methods (birch, iron, jungle, spruce, wood).
        /// Each builds an ItemDoor from two numbers, sets only key name and texture, and makes no
        /// SetDontAddToPalette or category call.
        /// </summary>
        public Item CreateBirchDoorItem()
        {
            return new ItemDoor(428, 194).SetKeyName(LangResources.Items.BirchDoor).SetTextureName("birchdoor_item");
        }

        /// <summary>
        /// Flagged as a potion ingredient, unlike the blaze rod. Here SetPotionIngredient follows
        /// SetKeyName, whereas several other ingredients chain it directly on the new object.
        /// </summary>
        public Item CreateBlazePowder()
        {
            return new ItemRawMaterial(377).SetKeyName(LangResources.Items.BlazePowder)
                .SetPotionIngredient(true)
                .SetDontAddToPalette(true)
                .SetTextureName("blaze_powder");
        }

        /// <summary>
        /// In the Ingredients category together with fermented spider eye, gunpowder, magma cream
        /// and slimeball. Like slimeball, it is not flagged as a potion ingredient.
        /// </summary>
        public Item CreateBlazeRod()
        {
            return new ItemRawMaterial(369).SetKeyName(LangResources.Items.BlazeRod)
                .SetDontAddToPalette(true)
                .SetTextureName("blaze_rod")
                .SetItemCategory(ItemCategory.Ingredients);
        }

        /// <summary>
        /// A raw material with no category set, like feather, flint, brick, clay and rabbit hide.
        /// </summary>
        public Item CreateBone()
        {
            return new ItemRawMaterial(352).SetKeyName(LangResources.Items.Bone)
                .SetDontAddToPalette(true)
                .SetTextureName("bone");
        }

        /// <summary>
        /// ItemBow takes a ToolMaterial the way the tools do. Wood is passed, yet no SetFuelTime
        /// call follows, in contrast with the wooden tools and the crossbow.
        /// </summary>
        public Item CreateBow()
        {
            return new ItemBow(261, ToolMaterial.Wood).SetKeyName(LangResources.Items.Bow)
                .SetDontAddToPalette(true)
                .SetTextureName("bow")
                .SetItemCategory(ItemCategory.BowAndArrows);
        }

        /// <summary>
        /// Uses its own Crossbow category rather than BowAndArrows. Its fuel time of 200 matches
        /// the five wooden tools and the sign.
        /// </summary>
        public Item CreateCrossbow()
        {
            return new ItemCrossbow(471, ToolMaterial.Wood)
                .SetKeyName(LangResources.Items.Crossbow)
                .SetDontAddToPalette(true)
                .SetTextureName("crossbow")
                .SetItemCategory(ItemCategory.Crossbow)
                .SetFuelTime(200);
        }

        /// <summary>
        /// ItemBowl subtype with its own Bowl category. The stews that use a bowl are separate
        /// plain Item objects built further down.
        /// </summary>
        public Item CreateBowl()
        {
            return new ItemBowl(281).SetKeyName(LangResources.Items.Bowl)
                .SetDontAddToPalette(true)
                .SetTextureName("bowl")
                .SetItemCategory(ItemCategory.Bowl);
        }

        /// <summary>
        /// Plain food Item with a dedicated Bread category.
        /// </summary>
        public Item CreateBread()
        {
            return new Item(297).SetKeyName(LangResources.Items.Bread)
                .SetDontAddToPalette(true)
                .SetTextureName("bread")
                .SetItemCategory(ItemCategory.Bread)
                .SetFood();
        }

        /// <summary>
        /// ItemBlockProducer pairs the first number with a second one. Cake, cauldron, flower pot,
        /// carrot and potato use the same form. Brewing stand, cake, cauldron and flower pot skip
        /// SetDontAddToPalette, while carrot and potato call it and also set food.
        /// </summary>
        public Item CreateBrewingStand()
        {
            return new ItemBlockProducer(379, 117).SetKeyName(LangResources.Items.BrewingStand)
                .SetTextureName("brewing_stand")
                .SetItemCategory(ItemCategory.BrewingStand);
        }

        /// <summary>
        /// Brick and clay both use texture names ending in _item and set no category.
        /// </summary>
        public Item CreateBrick()
        {
            return new ItemRawMaterial(336).SetKeyName(LangResources.Items.Brick)
                .SetDontAddToPalette(true)
                .SetTextureName("brick_item");
        }

        /// <summary>
        /// The three bucket factories differ in their second and third arguments: empty passes 0
        /// and 16, water 8 and 1, lava 10 and 1. Only the empty bucket sets a category.
        /// </summary>
        public Item CreateBucketEmpty()
        {
            return new ItemBucket(325, 0, 16).SetKeyName(LangResources.Items.BucketEmpty)
                .SetDontAddToPalette(true)
                .SetTextureName("bucket")
                .SetItemCategory(ItemCategory.Bucket);
        }

        /// <summary>
        /// The largest fuel time in the factory. 20000 is 12.5 times coal's 1600, 100 times a
        /// wooden tool's 200, and 200 times the stick's 100.
        /// </summary>
        public Item CreateBucketLava()
        {
            return new ItemBucket(327, 10, 1).SetKeyName(LangResources.Items.BucketLava)
                .SetDontAddToPalette(true)
                .SetTextureName("lava_bucket")
                .SetFuelTime(20000);
        }

        /// <summary>
        /// Built as a plain Item rather than ItemBucket, so it gets no ItemBucket overrides. It is
        /// marked unstackable, while the water and lava buckets make no such call here.
        /// </summary>
        public Item CreateBucketMilk()
        {
            return new Item(335).SetKeyName(LangResources.Items.BucketMilk)
                .SetDontAddToPalette(true)
                .SetTextureName("milk_bucket")
                .SetUnstackable();
        }

        /// <summary>
        /// The only construction that passes _audioController, as a fourth argument. ItemBucket
        /// therefore accepts both three- and four-argument calls, and the empty and lava buckets
        /// are built without the controller.
        /// </summary>
        public Item CreateBucketWater()
        {
            return new ItemBucket(326, 8, 1, _audioController).SetKeyName(LangResources.Items.BucketWater)
                .SetDontAddToPalette(true)
                .SetTextureName("water_bucket");
        }

        /// <summary>
        /// Unstackable block producer with its own Cake category, and no palette call.
        /// </summary>
        public Item CreateCake()
        {
            return new ItemBlockProducer(354, 92).SetKeyName(LangResources.Items.Cake)
                .SetTextureName("cake")
                .SetItemCategory(ItemCategory.Cake)
                .SetUnstackable();
        }

        /// <summary>
        /// Food built as ItemBlockProducer rather than plain Item, the same as potato. Both keep
        /// the palette call and use an _item texture suffix.
        /// </summary>
        public Item CreateCarrot()
        {
            return new ItemBlockProducer(391, 141).SetKeyName(LangResources.Items.Carrot)
                .SetDontAddToPalette(true)
                .SetTextureName("carrot_item")
                .SetFood();
        }

        /// <summary>
        /// Block producer with the Cauldron category and no palette call, like the brewing stand.
        /// </summary>
        public Item CreateCauldron()
        {
            return new ItemBlockProducer(380, 118).SetKeyName(LangResources.Items.Cauldron)
                .SetTextureName("cauldron_item")
                .SetItemCategory(ItemCategory.Cauldron);
        }

        /// <summary>
        /// Armor methods set ArmorType and ItemCategory independently. Boots pairs with
        /// ItemCategory.Boots, ChestPlate with Chestplates, Helmet with Helmets and Leggins with
        /// Leggings. All twenty armor methods keep these pairs matched, so changing one without the
        /// other breaks that consistency.
        /// </summary>
        public Item CreateChainBoots()
        {
            return new ItemArmor(305, ArmorType.Boots, ArmorMaterial.Chain).SetKeyName(LangResources.Items.ChainBoots)
                .SetDontAddToPalette(true)
                .SetTextureName("chain_boots")
                .SetItemCategory(ItemCategory.Boots);
        }

        /// <summary>
        /// Chain chest piece: ArmorType.ChestPlate goes with the Chestplates category.
        /// </summary>
        public Item CreateChainChestPlate()
        {
            return new ItemArmor(303, ArmorType.ChestPlate, ArmorMaterial.Chain).SetKeyName(LangResources.Items.ChainChest)
                .SetDontAddToPalette(true)
                .SetTextureName("chain_chest_plate")
                .SetItemCategory(ItemCategory.Chestplates);
        }

        /// <summary>
        /// Chain helmet: ArmorType.Helmet goes with the Helmets category.
        /// </summary>
        public Item CreateChainHelmet()
        {
            return new ItemArmor(302, ArmorType.Helmet, ArmorMaterial.Chain).SetKeyName(LangResources.Items.ChainHelmet)
                .SetDontAddToPalette(true)
                .SetTextureName("chain_helmet")
                .SetItemCategory(ItemCategory.Helmets);
        }

        /// <summary>
        /// Chain leg piece: ArmorType.Leggins goes with the Leggings category.
        /// </summary>
        public Item CreateChainLeggins()
        {
            return new ItemArmor(304, ArmorType.Leggins, ArmorMaterial.Chain).SetKeyName(LangResources.Items.ChainLegs)
                .SetDontAddToPalette(true)
                .SetTextureName("chain_leggins")
                .SetItemCategory(ItemCategory.Leggings);
        }

        /// <summary>
        /// Raw material without category; the texture carries the _item suffix like brick.
        /// </summary>
        public Item CreateClay()
        {
            return new ItemRawMaterial(337).SetKeyName(LangResources.Items.Clay)
                .SetDontAddToPalette(true)
                .SetTextureName("clay_item");
        }

        /// <summary>
        /// Coal uses its own ItemCoal subtype. Fuel 1600 is 16 times the stick's 100 and 8 times
        /// the 200 of a wooden tool or sign.
        /// </summary>
        public Item CreateCoal()
        {
            return new ItemCoal(263).SetKeyName(LangResources.Items.Coal)
                .SetDontAddToPalette(true)
                .SetTextureName("coal")
                .SetFuelTime(1600);
        }

        /// <summary>
        /// Plain food Item, like the other cooked meats except fish.
        /// </summary>
        public Item CreateCookedChicken()
        {
            return new Item(366).SetKeyName(LangResources.Items.CookedChiken)
                .SetDontAddToPalette(true)
                .SetTextureName("cooked_chicken")
                .SetFood();
        }

        /// <summary>
        /// Uses the ItemCookedFish subtype, while cooked chicken, mutton, porkchop, potato and
        /// rabbit are plain Item.
        /// </summary>
        public Item CreateCookedFish()
        {
            return new ItemCookedFish(350).SetKeyName(LangResources.Items.CookedFish)
                .SetDontAddToPalette(true)
                .SetTextureName("cooked_fish")
                .SetFood();
        }

        /// <summary>
        /// Plain food Item with no category.
        /// </summary>
        public Item CreateCookedMutton()
        {
            return new Item(424).SetKeyName(LangResources.Items.CookedMutton)
                .SetDontAddToPalette(true)
                .SetTextureName("cooked_mutton")
                .SetFood();
        }

        /// <summary>
        /// Plain food Item; its raw counterpart comes from CreateRawPorkchop.
        /// </summary>
        public Item CreateCookedPorkchop()
        {
            return new Item(320).SetKeyName(LangResources.Items.CookedPorkchop)
                .SetDontAddToPalette(true)
                .SetTextureName("cooked_porkchop")
                .SetFood();
        }

        /// <summary>
        /// A plain Item, whereas the raw potato is an ItemBlockProducer.
        /// </summary>
        public Item CreateCookedPotato()
        {
            return new Item(393).SetKeyName(LangResources.Items.CookedPotato)
                .SetDontAddToPalette(true)
                .SetTextureName("cooked_potato")
                .SetFood();
        }

        /// <summary>
        /// Plain food Item; the stew made from rabbit is a separate unstackable item.
        /// </summary>
        public Item CreateCookedRabbit()
        {
            return new Item(412).SetKeyName(LangResources.Items.CookedRabbit)
                .SetDontAddToPalette(true)
                .SetTextureName("cooked_rabbit")
                .SetFood();
        }

        /// <summary>
        /// Food with its own Cookie category.
        /// </summary>
        public Item CreateCookie()
        {
            return new Item(357).SetKeyName(LangResources.Items.Cookie)
                .SetDontAddToPalette(true)
                .SetTextureName("cookie")
                .SetItemCategory(ItemCategory.Cookie)
                .SetFood();
        }

        /// <summary>
        /// The diamond tool set passes ToolMaterial.Emerald, whereas diamond armor passes
        /// ArmorMaterial.Diamond. Any change to the Emerald tool material therefore reaches all
        /// five diamond tools.
        /// </summary>
        public Item CreateDiamondAxe()
        {
            return new ItemAxe(279, ToolMaterial.Emerald).SetKeyName(LangResources.Items.DiamondAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_axe")
                .SetItemCategory(ItemCategory.Axes);
        }

        /// <summary>
        /// Diamond boots use ArmorMaterial.Diamond, with Boots type and category matched.
        /// </summary>
        public Item CreateDiamondBoots()
        {
            return new ItemArmor(313, ArmorType.Boots, ArmorMaterial.Diamond).SetKeyName(LangResources.Items.DiamondBoots)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_boots")
                .SetItemCategory(ItemCategory.Boots);
        }

        public Item CreateDiamondChestPlate()
        {
            return new ItemArmor(311, ArmorType.ChestPlate, ArmorMaterial.Diamond).SetKeyName(LangResources.Items.DiamondChest)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_chest_plate")
                .SetItemCategory(ItemCategory.Chestplates);
        }

        public Item CreateDiamondHelmet()
        {
            return new ItemArmor(310, ArmorType.Helmet, ArmorMaterial.Diamond).SetKeyName(LangResources.Items.DiamondHelmet)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_helmet")
                .SetItemCategory(ItemCategory.Helmets);
        }

        /// <summary>
        /// Diamond hoe, again with ToolMaterial.Emerald.
        /// </summary>
        public Item CreateDiamondHoe()
        {
            return new ItemHoe(293, ToolMaterial.Emerald).SetKeyName(LangResources.Items.DiamondHoe)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_hoe")
                .SetItemCategory(ItemCategory.Hoes);
        }

        /// <summary>
        /// Shares the Ingots category with the gold and iron ingots.
        /// </summary>
        public Item CreateDiamondIngot()
        {
            return new ItemRawMaterial(264).SetKeyName(LangResources.Items.DiamondIngot)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_ingot")
                .SetItemCategory(ItemCategory.Ingots);
        }

        public Item CreateDiamondLeggins()
        {
            return new ItemArmor(312, ArmorType.Leggins, ArmorMaterial.Diamond).SetKeyName(LangResources.Items.DiamondLegs)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_leggins")
                .SetItemCategory(ItemCategory.Leggings);
        }

        /// <summary>
        /// Diamond pickaxe, again with ToolMaterial.Emerald and the Pickaxes category.
        /// </summary>
        public Item CreateDiamondPickAxe()
        {
            return new ItemPickaxe(278, ToolMaterial.Emerald).SetKeyName(LangResources.Items.DiamondPickAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_pickaxe")
                .SetItemCategory(ItemCategory.Pickaxes);
        }

        public Item CreateDiamondShovel()
        {
            return new ItemShovel(277, ToolMaterial.Emerald).SetKeyName(LangResources.Items.DiamondShovel)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_shovel")
                .SetItemCategory(ItemCategory.Shovels);
        }

        public Item CreateDiamondSword()
        {
            return new ItemSword(276, ToolMaterial.Emerald).SetKeyName(LangResources.Items.DiamondSword)
                .SetDontAddToPalette(true)
                .SetTextureName("diamond_sword")
                .SetItemCategory(ItemCategory.Swords);
        }

        /// <summary>
        /// The ItemDye instance is given the LapisLazuli key, the lapis_lazuli texture and the
        /// WoolDyes category.
        /// </summary>
        public Item CreateDye()
        {
            return new ItemDye(351).SetKeyName(LangResources.Items.LapisLazuli)
                .SetDontAddToPalette(true)
                .SetTextureName("lapis_lazuli")
                .SetItemCategory(ItemCategory.WoolDyes);
        }

        /// <summary>
        /// ItemEgg subtype with no category.
        /// </summary>
        public Item CreateEgg()
        {
            return new ItemEgg(344).SetKeyName(LangResources.Items.Egg)
                .SetDontAddToPalette(true)
                .SetTextureName("egg");
        }

        /// <summary>
        /// Only the key name and palette flag are set. No SetTextureName call is made in this
        /// chain.
        /// </summary>
        public Item CreateSpawnEgg()
        {
            return new ItemSpawnEgg(383).SetKeyName(LangResources.Items.SpawnEgg)
                .SetDontAddToPalette(true);
        }

        /// <summary>
        /// ItemElytra subtype with the Elytra category.
        /// </summary>
        public Item CreateElytra()
        {
            return new ItemElytra(443).SetKeyName(LangResources.Items.Elytra)
                .SetDontAddToPalette(true)
                .SetTextureName("elytra")
                .SetItemCategory(ItemCategory.Elytra);
        }

        /// <summary>
        /// Raw material without category.
        /// </summary>
        public Item CreateFeather()
        {
            return new ItemRawMaterial(288).SetKeyName(LangResources.Items.Feather)
                .SetDontAddToPalette(true)
                .SetTextureName("feather");
        }

        /// <summary>
        /// SetPotionIngredient is chained directly on the new ItemRawMaterial, before SetKeyName.
        /// The raw spider eye is food, but this form is not.
        /// </summary>
        public Item CreateFermentedSpiderEye()
        {
            return new ItemRawMaterial(376).SetPotionIngredient(true)
                .SetKeyName(LangResources.Items.FermentedSpiderEye)
                .SetDontAddToPalette(true)
                .SetTextureName("spider_eye_fermented")
                .SetItemCategory(ItemCategory.Ingredients);
        }

        /// <summary>
        /// Through the ItemFish subtype, raw fish is both a potion ingredient and food.
        /// </summary>
        public Item CreateFish()
        {
            return new ItemFish(349).SetPotionIngredient(true).SetKeyName(LangResources.Items.RawFish)
                .SetDontAddToPalette(true)
                .SetTextureName("fish")
                .SetFood();
        }

        /// <summary>
        /// ItemFishingRod takes an extra number between the first argument and the material. The
        /// material is Wood, but no fuel time is set.
        /// </summary>
        public Item CreateFishingRod()
        {
            return new ItemFishingRod(346, 1, ToolMaterial.Wood).SetKeyName(LangResources.Items.FishingRod)
                .SetDontAddToPalette(true)
                .SetTextureName("fishing_rod")
                .SetItemCategory(ItemCategory.FishingRod);
        }

        /// <summary>
        /// Raw material without category; flint and steel is a separate ItemFlintAndSteel.
        /// </summary>
        public Item CreateFlint()
        {
            return new ItemRawMaterial(318).SetKeyName(LangResources.Items.Flint)
                .SetDontAddToPalette(true)
                .SetTextureName("flint");
        }

        /// <summary>
        /// ItemFlintAndSteel subtype with its own category.
        /// </summary>
        public Item CreateFlintAndSteel()
        {
            return new ItemFlintAndSteel(259).SetKeyName(LangResources.Items.FlintAndSteel)
                .SetDontAddToPalette(true)
                .SetTextureName("flint_and_steel")
                .SetItemCategory(ItemCategory.FlintAndSteel);
        }

        /// <summary>
        /// Block producer with no palette call, like cauldron and brewing stand.
        /// </summary>
        public Item CreateFlowerPot()
        {
            return new ItemBlockProducer(390, 140).SetKeyName(LangResources.Items.FlowerPot)
                .SetTextureName("flower_pot_item")
                .SetItemCategory(ItemCategory.FlowerPot);
        }

        /// <summary>
        /// Potion ingredient with no category.
        /// </summary>
        public Item CreateGhastTear()
        {
            return new ItemRawMaterial(370).SetPotionIngredient(true).SetKeyName(LangResources.Items.GhastTear)
                .SetDontAddToPalette(true)
                .SetTextureName("ghast_tear");
        }

        /// <summary>
        /// ItemGlassBottle subtype. Potions and splash potions are separate items from this bottle.
        /// </summary>
        public Item CreateGlassBottle()
        {
            return new ItemGlassBottle(374).SetKeyName(LangResources.Items.GlassBottle)
                .SetDontAddToPalette(true)
                .SetTextureName("bottle_empty")
                .SetItemCategory(ItemCategory.GlassBottle);
        }

        /// <summary>
        /// Potion ingredient with its own GlisteringMelon category rather than Ingredients.
        /// </summary>
        public Item CreateGlisteringMelon()
        {
            return new ItemRawMaterial(382).SetPotionIngredient(true).SetKeyName(LangResources.Items.GlisteringMelon)
                .SetDontAddToPalette(true)
                .SetTextureName("melon_glistering")
                .SetItemCategory(ItemCategory.GlisteringMelon);
        }

        /// <summary>
        /// Potion ingredient with no category.
        /// </summary>
        public Item CreateGlowstoneDust()
        {
            return new ItemRawMaterial(348).SetPotionIngredient(true).SetKeyName(LangResources.Items.GlowstoneDust)
                .SetDontAddToPalette(true)
                .SetTextureName("glowstone_dust");
        }

        /// <summary>
        /// Gold tools pass ToolMaterial.Gold, matching ArmorMaterial.Gold on the gold armor.
        /// </summary>
        public Item CreateGoldAxe()
        {
            return new ItemAxe(286, ToolMaterial.Gold).SetKeyName(LangResources.Items.GoldAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_axe")
                .SetItemCategory(ItemCategory.Axes);
        }

        public Item CreateGoldBoots()
        {
            return new ItemArmor(317, ArmorType.Boots, ArmorMaterial.Gold).SetKeyName(LangResources.Items.GoldBoots)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_boots")
                .SetItemCategory(ItemCategory.Boots);
        }

        public Item CreateGoldChestPlate()
        {
            return new ItemArmor(315, ArmorType.ChestPlate, ArmorMaterial.Gold).SetKeyName(LangResources.Items.GoldChest)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_chest_plate")
                .SetItemCategory(ItemCategory.Chestplates);
        }

        /// <summary>
        /// ItemGoldApple subtype with its own category and food flag. Unlike the golden carrot
        /// below, it is not a potion ingredient.
        /// </summary>
        public Item CreateGoldenApple()
        {
            return new ItemGoldApple(322).SetKeyName(LangResources.Items.GoldenApple)
                .SetDontAddToPalette(true)
                .SetTextureName("golden_apple")
                .SetItemCategory(ItemCategory.GoldenApple)
                .SetFood();
        }

        /// <summary>
        /// A plain Item that is a potion ingredient, has a category and is food: all three flags on
        /// one object.
        /// </summary>
        public Item CreateGoldenCarrot()
        {
            return new Item(396).SetPotionIngredient(true).SetKeyName(LangResources.Items.GoldenCarrot)
                .SetDontAddToPalette(true)
                .SetTextureName("carrot_golden")
                .SetItemCategory(ItemCategory.GoldenCarrot)
                .SetFood();
        }

        public Item CreateGoldHelmet()
        {
            return new ItemArmor(314, ArmorType.Helmet, ArmorMaterial.Gold).SetKeyName(LangResources.Items.GoldHelmet)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_helmet")
                .SetItemCategory(ItemCategory.Helmets);
        }

        public Item CreateGoldHoe()
        {
            return new ItemHoe(294, ToolMaterial.Gold).SetKeyName(LangResources.Items.GoldHoe)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_hoe")
                .SetItemCategory(ItemCategory.Hoes);
        }

        /// <summary>
        /// In the Ingots category with the diamond and iron ingots.
        /// </summary>
        public Item CreateGoldIngot()
        {
            return new ItemRawMaterial(266).SetKeyName(LangResources.Items.GoldIngot)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_ingot")
                .SetItemCategory(ItemCategory.Ingots);
        }

        public Item CreateGoldLeggins()
        {
            return new ItemArmor(316, ArmorType.Leggins, ArmorMaterial.Gold).SetKeyName(LangResources.Items.GoldLegs)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_leggins")
                .SetItemCategory(ItemCategory.Leggings);
        }

        /// <summary>
        /// Uses the GoldenNugget category, not Ingots.
        /// </summary>
        public Item CreateGoldNugget()
        {
            return new ItemRawMaterial(371).SetKeyName(LangResources.Items.GoldNugget)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_nugget")
                .SetItemCategory(ItemCategory.GoldenNugget);
        }

        public Item CreateGoldPickAxe()
        {
            return new ItemPickaxe(285, ToolMaterial.Gold).SetKeyName(LangResources.Items.GoldPickAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_pickaxe")
                .SetItemCategory(ItemCategory.Pickaxes);
        }

        public Item CreateGoldShovel()
        {
            return new ItemShovel(284, ToolMaterial.Gold).SetKeyName(LangResources.Items.GoldShovel)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_shovel")
                .SetItemCategory(ItemCategory.Shovels);
        }

        public Item CreateGoldSword()
        {
            return new ItemSword(283, ToolMaterial.Gold).SetKeyName(LangResources.Items.GoldSword)
                .SetDontAddToPalette(true)
                .SetTextureName("gold_sword")
                .SetItemCategory(ItemCategory.Swords);
        }

        /// <summary>
        /// Here SetPotionIngredient comes after the palette call, with the Ingredients category
        /// last.
        /// </summary>
        public Item CreateGunpowder()
        {
            return new ItemRawMaterial(289).SetKeyName(LangResources.Items.Gunpowder)
                .SetDontAddToPalette(true)
                .SetPotionIngredient(true)
                .SetTextureName("gunpowder")
                .SetItemCategory(ItemCategory.Ingredients);
        }

        /// <summary>
        /// The first argument 6000 lies far outside the 256 to 471 range used by every other method
        /// here. The item also skips SetDontAddToPalette and sets no category.
        /// </summary>
        public Item CreateHomePoint()
        {
            return new ItemHomePoint(6000).SetKeyName(LangResources.Items.HomePoint)
                .SetTextureName("home_point");
        }

        /// <summary>
        /// Iron tools pass ToolMaterial.Iron and set no fuel time.
        /// </summary>
        public Item CreateIronAxe()
        {
            return new ItemAxe(258, ToolMaterial.Iron).SetKeyName(LangResources.Items.IronAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_axe")
                .SetItemCategory(ItemCategory.Axes);
        }

        public Item CreateIronBoots()
        {
            return new ItemArmor(309, ArmorType.Boots, ArmorMaterial.Iron).SetKeyName(LangResources.Items.IronBoots)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_boots")
                .SetItemCategory(ItemCategory.Boots);
        }

        public Item CreateIronChestPlate()
        {
            return new ItemArmor(307, ArmorType.ChestPlate, ArmorMaterial.Iron).SetKeyName(LangResources.Items.IronChest)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_chest_plate")
                .SetItemCategory(ItemCategory.Chestplates);
        }

        /// <summary>
        /// Iron door, in the same ItemDoor shape as the wooden doors, with its own pair of numbers.
        /// </summary>
        public Item CreateIronDoorItem()
        {
            return new ItemDoor(330, 71).SetKeyName(LangResources.Items.IronDoor).SetTextureName("irondoor_item");
        }

        public Item CreateIronHelmet()
        {
            return new ItemArmor(306, ArmorType.Helmet, ArmorMaterial.Iron).SetKeyName(LangResources.Items.IronHelmet)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_helmet")
                .SetItemCategory(ItemCategory.Helmets);
        }

        public Item CreateIronHoe()
        {
            return new ItemHoe(292, ToolMaterial.Iron).SetKeyName(LangResources.Items.IronHoe)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_hoe")
                .SetItemCategory(ItemCategory.Hoes);
        }

        public Item CreateIronIngot()
        {
            return new ItemRawMaterial(265).SetKeyName(LangResources.Items.IronIngot)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_ingot")
                .SetItemCategory(ItemCategory.Ingots);
        }

        public Item CreateIronLeggins()
        {
            return new ItemArmor(308, ArmorType.Leggins, ArmorMaterial.Iron).SetKeyName(LangResources.Items.IronLegs)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_leggins")
                .SetItemCategory(ItemCategory.Leggings);
        }

        /// <summary>
        /// Iron pickaxe with ToolMaterial.Iron and the Pickaxes category.
        /// </summary>
        public Item CreateIronPickAxe()
        {
            return new ItemPickaxe(257, ToolMaterial.Iron).SetKeyName(LangResources.Items.IronPickAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_pickaxe")
                .SetItemCategory(ItemCategory.Pickaxes);
        }

        public Item CreateIronShovel()
        {
            return new ItemShovel(256, ToolMaterial.Iron).SetKeyName(LangResources.Items.IronShovel)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_shovel")
                .SetItemCategory(ItemCategory.Shovels);
        }

        public Item CreateIronSword()
        {
            return new ItemSword(267, ToolMaterial.Iron).SetKeyName(LangResources.Items.IronSword)
                .SetDontAddToPalette(true)
                .SetTextureName("iron_sword")
                .SetItemCategory(ItemCategory.Swords);
        }

        /// <summary>
        /// Same door shape as birch and spruce, split over two lines.
        /// </summary>
        public Item CreateJungleDoorItem()
        {
            return new ItemDoor(429, 195).SetKeyName(LangResources.Items.JungleDoor)
                .SetTextureName("jungledoor_item");
        }

        /// <summary>
        /// Leather armor uses ArmorMaterial.Leather, with Boots type and category matched.
        /// </summary>
        public Item CreateLeatherBoots()
        {
            return new ItemArmor(301, ArmorType.Boots, ArmorMaterial.Leather).SetKeyName(LangResources.Items.LeatherBoots)
                .SetDontAddToPalette(true)
                .SetTextureName("leather_boots")
                .SetItemCategory(ItemCategory.Boots);
        }

        public Item CreateLeatherChestPlate()
        {
            return new ItemArmor(299, ArmorType.ChestPlate, ArmorMaterial.Leather).SetKeyName(LangResources.Items.LeatherChest)
                .SetDontAddToPalette(true)
                .SetTextureName("leather_chest_plate")
                .SetItemCategory(ItemCategory.Chestplates);
        }

        public Item CreateLeatherHelmet()
        {
            return new ItemArmor(298, ArmorType.Helmet, ArmorMaterial.Leather).SetKeyName(LangResources.Items.LeatherHelmet)
                .SetDontAddToPalette(true)
                .SetTextureName("leather_helmet")
                .SetItemCategory(ItemCategory.Helmets);
        }

        /// <summary>
        /// Named CreateLeatherItem and built as ItemRawMaterial with the Leather category.
        /// </summary>
        public Item CreateLeatherItem()
        {
            return new ItemRawMaterial(334).SetKeyName(LangResources.Items.Leather)
                .SetDontAddToPalette(true)
                .SetTextureName("leather")
                .SetItemCategory(ItemCategory.Leather);
        }

        public Item CreateLeatherLeggins()
        {
            return new ItemArmor(300, ArmorType.Leggins, ArmorMaterial.Leather).SetKeyName(LangResources.Items.LeatherLegs)
                .SetDontAddToPalette(true)
                .SetTextureName("leather_leggins")
                .SetItemCategory(ItemCategory.Leggings);
        }

        /// <summary>
        /// Potion ingredient in the Ingredients category.
        /// </summary>
        public Item CreateMagmaCream()
        {
            return new ItemRawMaterial(378).SetPotionIngredient(true).SetKeyName(LangResources.Items.MagmaCream)
                .SetDontAddToPalette(true)
                .SetTextureName("magma_cream")
                .SetItemCategory(ItemCategory.Ingredients);
        }

        /// <summary>
        /// Named CreateMelon but configured with the MelonSlice key and the melon_slice texture.
        /// </summary>
        public Item CreateMelon()
        {
            return new Item(360).SetKeyName(LangResources.Items.MelonSlice)
                .SetDontAddToPalette(true)
                .SetTextureName("melon_slice")
                .SetFood();
        }

        /// <summary>
        /// Melon seeds use ItemSeeds with their own second number.
        /// </summary>
        public Item CreateMelonSeeds()
        {
            return new ItemSeeds(362, 105).SetKeyName(LangResources.Items.MelonSeeds)
                .SetDontAddToPalette(true)
                .SetTextureName("melon_seeds");
        }

        /// <summary>
        /// Stew chain: category, unstackable, food, in the same order as beetroot and rabbit stew.
        /// </summary>
        public Item CreateMushroomStew()
        {
            return new Item(282).SetKeyName(LangResources.Items.MushroomStew)
                .SetDontAddToPalette(true)
                .SetTextureName("mushroom_stew")
                .SetItemCategory(ItemCategory.MushroomStew)
                .SetUnstackable()
                .SetFood();
        }

        /// <summary>
        /// Built as ItemSeeds and also a potion ingredient, but not food.
        /// </summary>
        public Item CreateNetherWart()
        {
            return new ItemSeeds(372, 115).SetPotionIngredient(true).SetKeyName(LangResources.Items.NetherWart)
                .SetDontAddToPalette(true)
                .SetTextureName("nether_wart");
        }

        /// <summary>
        /// Plain food Item; nothing in this chain distinguishes it from the ordinary cooked potato
        /// except its key and texture.
        /// </summary>
        public Item CreatePoisonousPotato()
        {
            return new Item(394).SetKeyName(LangResources.Items.PoisonousPotato)
                .SetDontAddToPalette(true)
                .SetTextureName("poisonous_potato")
                .SetFood();
        }

        /// <summary>
        /// Block producer that is also food; see CreateCarrot.
        /// </summary>
        public Item CreatePotato()
        {
            return new ItemBlockProducer(392, 142).SetKeyName(LangResources.Items.Potato)
                .SetDontAddToPalette(true)
                .SetTextureName("potato_item")
                .SetFood();
        }

        /// <summary>
        /// No SetKeyName or SetTextureName call is made. Only the palette flag and the Potions
        /// category are set, the same two calls CreateSplash chains on ItemSplash.
        /// </summary>
        public Item CreatePotion()
        {
            return new ItemPotion(373).SetDontAddToPalette(true)
                .SetItemCategory(ItemCategory.Potions);
        }

        /// <summary>
        /// Food with its own PumpkinPie category.
        /// </summary>
        public Item CreatePumpkinPie()
        {
            return new Item(400).SetKeyName(LangResources.Items.PumpkinPie)
                .SetDontAddToPalette(true)
                .SetTextureName("pumpkin_pie")
                .SetItemCategory(ItemCategory.PumpkinPie)
                .SetFood();
        }

        /// <summary>
        /// Pumpkin seeds use ItemSeeds with their own second number.
        /// </summary>
        public Item CreatePumpkinSeeds()
        {
            return new ItemSeeds(361, 104).SetKeyName(LangResources.Items.PumpkinSeeds)
                .SetDontAddToPalette(true)
                .SetTextureName("pumpkin_seeds");
        }

        /// <summary>
        /// Potion ingredient with no category; the rabbit hide below is not an ingredient.
        /// </summary>
        public Item CreateRabbitFoot()
        {
            return new ItemRawMaterial(414).SetPotionIngredient(true).SetKeyName(LangResources.Items.RabbitFoot)
                .SetDontAddToPalette(true)
                .SetTextureName("rabbit_foot");
        }

        public Item CreateRabbitHide()
        {
            return new ItemRawMaterial(415).SetKeyName(LangResources.Items.RabbitHide)
                .SetDontAddToPalette(true)
                .SetTextureName("rabbit_hide");
        }

        /// <summary>
        /// Third stew, chained like the other two.
        /// </summary>
        public Item CreateRabbitStew()
        {
            return new Item(413).SetKeyName(LangResources.Items.RabbitStew)
                .SetDontAddToPalette(true)
                .SetTextureName("rabbit_stew")
                .SetItemCategory(ItemCategory.RabbitStew)
                .SetUnstackable()
                .SetFood();
        }

        /// <summary>
        /// Plain food Item; its cooked form is CreateSteak.
        /// </summary>
        public Item CreateRawBeef()
        {
            return new Item(363).SetKeyName(LangResources.Items.RawBeef)
                .SetDontAddToPalette(true)
                .SetTextureName("raw_beef")
                .SetFood();
        }

        public Item CreateRawChicken()
        {
            return new Item(365).SetKeyName(LangResources.Items.RawChiken)
                .SetDontAddToPalette(true)
                .SetTextureName("raw_chicken")
                .SetFood();
        }

        public Item CreateRawMutton()
        {
            return new Item(423).SetKeyName(LangResources.Items.RawMutton)
                .SetDontAddToPalette(true)
                .SetTextureName("raw_mutton")
                .SetFood();
        }

        public Item CreateRawPorkchop()
        {
            return new Item(319).SetKeyName(LangResources.Items.RawPorkchop)
                .SetDontAddToPalette(true)
                .SetTextureName("raw_porkchop")
                .SetFood();
        }

        public Item CreateRawRabbit()
        {
            return new Item(411).SetKeyName(LangResources.Items.RawRabbit)
                .SetDontAddToPalette(true)
                .SetTextureName("raw_rabbit")
                .SetFood();
        }

        /// <summary>
        /// ItemRedstoneDust takes a second number. It is a potion ingredient with its own category
        /// and, unlike most other items, makes no SetDontAddToPalette call.
        /// </summary>
        public Item CreateRedstoneDust()
        {
            return new ItemRedstoneDust(331, 55).SetPotionIngredient(true).SetKeyName(LangResources.Items.RedstoneDust)
                .SetTextureName("redstone_dust")
                .SetItemCategory(ItemCategory.RedstoneDust);
        }

        /// <summary>
        /// Plain food Item built from the RottenFlash key.
        /// </summary>
        public Item CreateRottenFlesh()
        {
            return new Item(367).SetKeyName(LangResources.Items.RottenFlash)
                .SetDontAddToPalette(true)
                .SetTextureName("rotten_flesh")
                .SetFood();
        }

        /// <summary>
        /// The basic seeds use ItemSeeds like the other seed items.
        /// </summary>
        public Item CreateSeeds()
        {
            return new ItemSeeds(295, 59).SetKeyName(LangResources.Items.Seeds)
                .SetDontAddToPalette(true)
                .SetTextureName("seeds");
        }

        /// <summary>
        /// ItemShears subtype with the Shears category.
        /// </summary>
        public Item CreateShears()
        {
            return new ItemShears(359).SetKeyName(LangResources.Items.Shears)
                .SetDontAddToPalette(true)
                .SetTextureName("shears")
                .SetItemCategory(ItemCategory.Shears);
        }

        /// <summary>
        /// Fuel time 200 like the wooden tools, and no palette call.
        /// </summary>
        public Item CreateSign()
        {
            return new ItemSign(323).SetKeyName(LangResources.Items.Sign)
                .SetTextureName("sign")
                .SetItemCategory(ItemCategory.Sign)
                .SetFuelTime(200);
        }

        /// <summary>
        /// In the Ingredients category but not flagged as a potion ingredient.
        /// </summary>
        public Item CreateSlimeball()
        {
            return new ItemRawMaterial(341).SetKeyName(LangResources.Items.Slimeball)
                .SetDontAddToPalette(true)
                .SetTextureName("slimeball")
                .SetItemCategory(ItemCategory.Ingredients);
        }

        /// <summary>
        /// ItemSnowball subtype with no category.
        /// </summary>
        public Item CreateSnowball()
        {
            return new ItemSnowball(332).SetKeyName(LangResources.Items.Snowball)
                .SetDontAddToPalette(true)
                .SetTextureName("snowball");
        }

        /// <summary>
        /// ItemFireball subtype with the fire_charge texture and the Fire category.
        /// </summary>
        public Item CreateFireball()
        {
            return new ItemFireball(385).SetKeyName(LangResources.Items.Fireball)
                .SetDontAddToPalette(true)
                .SetTextureName("fire_charge")
                .SetItemCategory(ItemCategory.Fire);
        }

        /// <summary>
        /// A plain Item flagged as both potion ingredient and food. The fermented form is an
        /// ItemRawMaterial in Ingredients and is not food.
        /// </summary>
        public Item CreateSpiderEye()
        {
            return new Item(375).SetPotionIngredient(true).SetKeyName(LangResources.Items.SpiderEye)
                .SetDontAddToPalette(true)
                .SetTextureName("spider_eye")
                .SetFood();
        }

        /// <summary>
        /// Same configuration as CreatePotion: only the palette flag and the Potions category.
        /// </summary>
        public Item CreateSplash()
        {
            return new ItemSplash(438).SetDontAddToPalette(true)
                .SetItemCategory(ItemCategory.Potions);
        }

        /// <summary>
        /// Door pattern like birch and jungle.
        /// </summary>
        public Item CreateSpruceDoorItem()
        {
            return new ItemDoor(427, 193).SetKeyName(LangResources.Items.SpruceDoor)
                .SetTextureName("sprucedoor_item");
        }

        /// <summary>
        /// Plain food Item; the raw form is CreateRawBeef.
        /// </summary>
        public Item CreateSteak()
        {
            return new Item(364).SetKeyName(LangResources.Items.Steak)
                .SetDontAddToPalette(true)
                .SetTextureName("steak")
                .SetFood();
        }

        /// <summary>
        /// Fuel 100 is half a wooden tool's 200. SetFuelTime precedes SetItemCategory here, while
        /// the wooden tools call it last.
        /// </summary>
        public Item CreateStick()
        {
            return new ItemRawMaterial(280).SetKeyName(LangResources.Items.Stick)
                .SetDontAddToPalette(true)
                .SetTextureName("stick")
                .SetFuelTime(100)
                .SetItemCategory(ItemCategory.Stick);
        }

        /// <summary>
        /// Stone tools pass ToolMaterial.Stone and set no fuel time.
        /// </summary>
        public Item CreateStoneAxe()
        {
            return new ItemAxe(275, ToolMaterial.Stone).SetKeyName(LangResources.Items.StoneAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("stone_axe")
                .SetItemCategory(ItemCategory.Axes);
        }

        public Item CreateStoneHoe()
        {
            return new ItemHoe(291, ToolMaterial.Stone).SetKeyName(LangResources.Items.StoneHoe)
                .SetDontAddToPalette(true)
                .SetTextureName("stone_hoe")
                .SetItemCategory(ItemCategory.Hoes);
        }

        public Item CreateStonePickAxe()
        {
            return new ItemPickaxe(274, ToolMaterial.Stone).SetKeyName(LangResources.Items.StonePickAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("stone_pickaxe")
                .SetItemCategory(ItemCategory.Pickaxes);
        }

        public Item CreateStoneShovel()
        {
            return new ItemShovel(273, ToolMaterial.Stone).SetKeyName(LangResources.Items.StoneShovel)
                .SetDontAddToPalette(true)
                .SetTextureName("stone_shovel")
                .SetItemCategory(ItemCategory.Shovels);
        }

        public Item CreateStoneSword()
        {
            return new ItemSword(272, ToolMaterial.Stone).SetKeyName(LangResources.Items.StoneSword)
                .SetDontAddToPalette(true)
                .SetTextureName("stone_sword")
                .SetItemCategory(ItemCategory.Swords);
        }

        /// <summary>
        /// ItemString takes a second number. Neither a palette call nor a category is made.
        /// </summary>
        public Item CreateString()
        {
            return new ItemString(287, 132).SetKeyName(LangResources.Items.String)
                .SetTextureName("string");
        }

        /// <summary>
        /// A potion ingredient with no category.
        /// </summary>
        public Item CreateSugar()
        {
            return new ItemRawMaterial(353).SetKeyName(LangResources.Items.Sugar)
                .SetPotionIngredient(true)
                .SetDontAddToPalette(true)
                .SetTextureName("sugar");
        }

        /// <summary>
        /// Built as ItemSeeds with only key name and texture; no palette call.
        /// </summary>
        public Item CreateSugarCane()
        {
            return new ItemSeeds(338, 83).SetKeyName(LangResources.Items.SugarCane)
                .SetTextureName("sugar_cane_item");
        }

        /// <summary>
        /// Raw material with the Wheat category; the seeds come from CreateSeeds.
        /// </summary>
        public Item CreateWheat()
        {
            return new ItemRawMaterial(296).SetKeyName(LangResources.Items.Wheat)
                .SetDontAddToPalette(true)
                .SetTextureName("wheat")
                .SetItemCategory(ItemCategory.Wheat);
        }

        /// <summary>
        /// The five wooden tools each end with SetFuelTime(200) after the category. By those
        /// values, one coal at 1600 matches eight wooden tools.
        /// </summary>
        public Item CreateWoodAxe()
        {
            return new ItemAxe(271, ToolMaterial.Wood).SetKeyName(LangResources.Items.WoodAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("wood_axe")
                .SetItemCategory(ItemCategory.Axes).SetFuelTime(200);
        }

        /// <summary>
        /// Door shape like the others, with no fuel time set.
        /// </summary>
        public Item CreateWoodDoorItem()
        {
            return new ItemDoor(324, 64).SetKeyName(LangResources.Items.WoodDoor).SetTextureName("wooddoor_item");
        }

        public Item CreateWoodHoe()
        {
            return new ItemHoe(290, ToolMaterial.Wood).SetKeyName(LangResources.Items.WoodHoe)
                .SetDontAddToPalette(true)
                .SetTextureName("wood_hoe")
                .SetItemCategory(ItemCategory.Hoes).SetFuelTime(200);
        }

        public Item CreateWoodPickaxe()
        {
            return new ItemPickaxe(270, ToolMaterial.Wood).SetKeyName(LangResources.Items.WoodPickAxe)
                .SetDontAddToPalette(true)
                .SetTextureName("wood_pickaxe")
                .SetItemCategory(ItemCategory.Pickaxes).SetFuelTime(200);
        }

        public Item CreateWoodShovel()
        {
            return new ItemShovel(269, ToolMaterial.Wood).SetKeyName(LangResources.Items.WoodShovel)
                .SetDontAddToPalette(true)
                .SetTextureName("wood_shovel")
                .SetItemCategory(ItemCategory.Shovels).SetFuelTime(200);
        }

        /// <summary>
        /// Last of the wooden tools: ToolMaterial.Wood, the Swords category, then fuel 200.
        /// </summary>
        public Item CreateWoodSword()
        {
            return new ItemSword(268, ToolMaterial.Wood).SetKeyName(LangResources.Items.WoodSword)
                .SetDontAddToPalette(true)
                .SetTextureName("wood_sword")
                .SetItemCategory(ItemCategory.Swords).SetFuelTime(200);
        }
    }
}
