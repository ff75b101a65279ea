using System.Collections.Generic;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Food
{
    /// <summary>
    /// Maps an item id plus metadata to its nutrition values and the status effects it causes.
    /// </summary>
    public class SingleplayerFoodService : ISingleplayerFoodService
    {
        private readonly Dictionary<ItemKey, FoodStats> _foods;

        /// <summary>
        /// Clears the foods map; later lookups return the default or null.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _foods.Clear();
            return null;
        }

        public FoodStats GetStat(int id, int metadata = 0)
        {
            var itemKey = new ItemKey(id, metadata);

            if (_foods.ContainsKey(itemKey))
            {
                return _foods[itemKey];
            }

            // For unknown items this returns the default FoodStats: 0 food, 0 saturation and a
            // null effect list.
            return default(FoodStats);
        }

        /// <summary>
        /// Returns the stored list itself, so a caller who changes it changes the table. Returns
        /// null for unknown items.
        /// </summary>
        public List<pStatusEffectType> GetStatusEffect(int id, int metadata = 0)
        {
            var itemKey = new ItemKey(id, metadata);

            if (_foods.ContainsKey(itemKey))
            {
                return _foods[itemKey].StatusEffects;
            }

            return null;
        }

        private void AddFood(int id, short foodLevel, float saturationLevel, params pStatusEffectType[] statusEffects)
        {
            var itemKey = new ItemKey(id, 0);
            // Dictionary.Add throws if the same id and metadata is added twice.
            _foods.Add(itemKey, new FoodStats(foodLevel, saturationLevel, statusEffects));
        }
        
        private void AddFood(int id, int metadata, short foodLevel, float saturationLevel, params pStatusEffectType[] statusEffects)
        {
            var itemKey = new ItemKey(id, metadata);
            _foods.Add(itemKey, new FoodStats(foodLevel, saturationLevel, statusEffects));
        }
    }

    public struct FoodStats
    {
        public readonly short FoodLevel;
        public readonly float SaturationLevel;
        public readonly List<pStatusEffectType> StatusEffects;

        public FoodStats(short foodLevel, float saturationLevel, params pStatusEffectType[] statusEffects)
        {
            FoodLevel = foodLevel;
            SaturationLevel = saturationLevel;
            // A params call with no effects gives an empty list. Null here only comes from passing
            // null explicitly.
            StatusEffects = statusEffects != null ? new List<pStatusEffectType>(statusEffects) : null;
        }
    }
}
