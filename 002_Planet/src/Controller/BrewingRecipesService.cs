using System.Collections.Generic;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;

namespace Planet.Controller
{
	/// <summary>
	/// Brewing table: an ingredient turns a potion (or splash potion) of one kind into another,
	/// keyed by the potion metadata of PotionHelper. Nether wart, glowstone and redstone make the
	/// base liquids from water; the effect ingredients turn an awkward potion into an effect;
	/// redstone extends an effect (Plus), glowstone strengthens it (II), the fermented spider eye
	/// corrupts it, and gunpowder turns a potion into a splash potion of the same kind.
	/// </summary>
	public class BrewingRecipesService : IBrewingRecipesService
	{
		private const int PotionId = 373;
		private const int SplashId = 438;

		private const int GunpowderId = 289;
		private const int RedstoneId = 331;
		private const int GlowstoneDustId = 348;
		private const int FishId = 349;
		private const int SugarId = 353;
		private const int GhastTearId = 370;
		private const int NetherWartId = 372;
		private const int SpiderEyeId = 375;
		private const int FermentedSpiderEyeId = 376;
		private const int BlazePowderId = 377;
		private const int MagmaCreamId = 378;
		private const int GlisteringMelonId = 382;
		private const int GoldenCarrotId = 396;
		private const int RabbitFootId = 414;

		/// <summary>
		/// Ingredient item id to (potion metadata before, potion metadata after).
		/// </summary>
		private static readonly Dictionary<int, Dictionary<int, int>> Recipes = new Dictionary<int, Dictionary<int, int>>
		{
			{NetherWartId, new Dictionary<int, int> {{PotionHelper.Water, PotionHelper.Awkward}}},
			{GlowstoneDustId, new Dictionary<int, int>
			{
				{PotionHelper.Water, PotionHelper.Thick},
				{PotionHelper.Regeneration, PotionHelper.Regeneration2},
				{PotionHelper.Swiftness, PotionHelper.Swiftness2},
				{PotionHelper.Poison, PotionHelper.Poison2},
				{PotionHelper.Healing, PotionHelper.Healing2},
				{PotionHelper.Strength, PotionHelper.Strength2},
				{PotionHelper.Leaping, PotionHelper.Leaping2},
				{PotionHelper.Harming, PotionHelper.Harming2},
				{PotionHelper.Slowness, PotionHelper.Slowness2}
			}},
			{RedstoneId, new Dictionary<int, int>
			{
				{PotionHelper.Water, PotionHelper.MundaneExtended},
				{PotionHelper.Regeneration, PotionHelper.RegenerationPlus},
				{PotionHelper.Swiftness, PotionHelper.SwiftnessPlus},
				{PotionHelper.FireResist, PotionHelper.FireResistPlus},
				{PotionHelper.Poison, PotionHelper.PoisonPlus},
				{PotionHelper.NightVision, PotionHelper.NightVisionPlus},
				{PotionHelper.Weakness, PotionHelper.WeaknessPlus},
				{PotionHelper.Strength, PotionHelper.StrengthPlus},
				{PotionHelper.Slowness, PotionHelper.SlownessPlus},
				{PotionHelper.Leaping, PotionHelper.LeapingPlus},
				{PotionHelper.WaterBreathing, PotionHelper.WaterBreathingPlus},
				{PotionHelper.Invisibility, PotionHelper.InvisibilityPlus}
			}},
			{FermentedSpiderEyeId, new Dictionary<int, int>
			{
				{PotionHelper.Water, PotionHelper.Weakness},
				{PotionHelper.Swiftness, PotionHelper.Slowness},
				{PotionHelper.SwiftnessPlus, PotionHelper.SlownessPlus},
				{PotionHelper.Leaping, PotionHelper.Slowness},
				{PotionHelper.LeapingPlus, PotionHelper.SlownessPlus},
				{PotionHelper.Healing, PotionHelper.Harming},
				{PotionHelper.Healing2, PotionHelper.Harming2},
				{PotionHelper.Poison, PotionHelper.Harming},
				{PotionHelper.Poison2, PotionHelper.Harming2},
				{PotionHelper.NightVision, PotionHelper.Invisibility},
				{PotionHelper.NightVisionPlus, PotionHelper.InvisibilityPlus}
			}},
			{SugarId, Effect(PotionHelper.Swiftness, true)},
			{RabbitFootId, Effect(PotionHelper.Leaping, true)},
			{BlazePowderId, Effect(PotionHelper.Strength, true)},
			{GlisteringMelonId, Effect(PotionHelper.Healing, true)},
			{SpiderEyeId, Effect(PotionHelper.Poison, true)},
			{GhastTearId, Effect(PotionHelper.Regeneration, true)},
			{MagmaCreamId, Effect(PotionHelper.FireResist, true)},
			{GoldenCarrotId, Effect(PotionHelper.NightVision, false)},
			{FishId, Effect(PotionHelper.WaterBreathing, false)}
		};

		private readonly IItemStackFactory _itemStackFactory;

		public BrewingRecipesService(IItemStackFactory itemStackFactory)
		{
			_itemStackFactory = itemStackFactory;
		}

		public bool CheckBrewingPossible(ItemStack ingredient, ItemStack potionBase)
		{
			return !GetBrewingResult(ingredient, potionBase).IsEmpty;
		}

		/// <summary>
		/// ItemStack.Empty when the pair brews nothing: an empty slot, a slot that holds no potion,
		/// an item that is no ingredient (only the pufferfish among fish), or no table entry.
		/// </summary>
		public ItemStack GetBrewingResult(ItemStack ingredient, ItemStack potionBase)
		{
			if (ingredient == null || potionBase == null || ingredient.IsEmpty || potionBase.IsEmpty)
				return ItemStack.Empty;

			var potionId = potionBase.Item.Id;
			if (potionId != PotionId && potionId != SplashId)
				return ItemStack.Empty;

			if (!ingredient.Item.IsIngredient(ingredient.ItemDamage))
				return ItemStack.Empty;

			if (ingredient.Item.Id == GunpowderId)
			{
				return potionId == PotionId
					? _itemStackFactory.CreateItemStack(SplashId, 1, potionBase.ItemDamage)
					: ItemStack.Empty;
			}

			Dictionary<int, int> results;
			int result;
			if (!Recipes.TryGetValue(ingredient.Item.Id, out results) || !results.TryGetValue(potionBase.ItemDamage, out result))
				return ItemStack.Empty;

			return _itemStackFactory.CreateItemStack(potionId, 1, result);
		}

		/// <summary>
		/// An effect ingredient makes its effect from an awkward potion; the common ones also make
		/// a mundane potion from water.
		/// </summary>
		private static Dictionary<int, int> Effect(int effect, bool mundaneFromWater)
		{
			var recipes = new Dictionary<int, int> {{PotionHelper.Awkward, effect}};
			if (mundaneFromWater)
				recipes.Add(PotionHelper.Water, PotionHelper.Mundane);
			return recipes;
		}
	}
}
