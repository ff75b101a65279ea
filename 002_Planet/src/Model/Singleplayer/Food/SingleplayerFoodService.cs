/*
 * Holds a fixed table of what each edible item gives when consumed: food points, saturation and a
 * list of status effect types, keyed by item id and metadata. The constructor fills the table once
 * through AddFood. GetStat and GetStatusEffect only read it, so nothing changes until Release
 * empties it. An entry added without a metadata argument is stored under metadata 0, which is also
 * what a caller gets by passing only an id, so GetStat(349) finds the entry added as AddFood(349,
 * 2, 0.4f).
 */
using System.Collections.Generic;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Food
{
    public class SingleplayerFoodService : ISingleplayerFoodService
    {
        /// <summary>
        /// Maps an (id, metadata) pair to its stats. Each pair may occur once, because AddFood uses
        /// Dictionary.Add, which throws on a repeated key and would make construction fail.
        /// </summary>
        private readonly Dictionary<ItemKey, FoodStats> _foods;

        public SingleplayerFoodService()
        {
            _foods = new Dictionary<ItemKey, FoodStats>();

            // Food points and saturation each item gives; the effects are those the status effect
            // service holds data for under the same item key.
            AddFood(260, 4, 2.4f);
            AddFood(282, 6, 7.2f);
            AddFood(297, 5, 6f);
            AddFood(319, 3, 1.8f);
            AddFood(320, 8, 12.8f);
            AddFood(322, 4, 9.6f, pStatusEffectType.REGENERATION, pStatusEffectType.INSTANT_HEALTH);
            AddFood(322, 1, 4, 9.6f, pStatusEffectType.REGENERATION, pStatusEffectType.INSTANT_HEALTH,
                pStatusEffectType.FIRE_RESISTANCE, pStatusEffectType.DAMAGE_RESISTANCE);
            AddFood(349, 2, 0.4f);
            // Calls with four numbers bind to the overload with metadata, so here id 349 has
            // metadata 1, 2 food points and 0.4 saturation; calls with three numbers store
            // metadata 0.
            AddFood(349, 1, 2, 0.4f);
            AddFood(349, 2, 1, 0.2f);
            AddFood(349, 3, 1, 0.2f, pStatusEffectType.HUNGER, pStatusEffectType.POISON, pStatusEffectType.NAUSEA);
            AddFood(350, 5, 6f);
            AddFood(350, 1, 6, 9.6f);
            AddFood(357, 2, 0.4f);
            AddFood(360, 2, 1.2f);
            AddFood(363, 3, 1.8f);
            AddFood(364, 8, 12.8f);
            AddFood(365, 2, 1.2f, pStatusEffectType.HUNGER);
            AddFood(366, 6, 7.2f);
            AddFood(367, 4, 0.8f, pStatusEffectType.HUNGER);
            AddFood(375, 2, 3.2f, pStatusEffectType.POISON);
            AddFood(391, 3, 3.6f);
            AddFood(392, 1, 0.6f);
            AddFood(393, 5, 6f);
            AddFood(394, 2, 1.2f, pStatusEffectType.POISON);
            AddFood(396, 6, 14.4f);
            AddFood(400, 8, 4.8f);
            AddFood(411, 3, 1.8f);
            AddFood(412, 5, 6f);
            AddFood(413, 10, 12f);
            AddFood(423, 2, 1.2f);
            AddFood(424, 6, 9.6f);
            AddFood(434, 1, 1.2f);
            AddFood(436, 6, 7.2f);
            // A slice of the cake block, eaten by using the block.
            AddFood(92, 2, 0.4f);
            // Milk feeds nothing; its empty effect list clears every status effect.
            AddFood(335, 0, 0f);

            // Drinkable potions feed nothing and give the effect of their metadata.
            AddFood(373, 8193, 0, 0f, pStatusEffectType.REGENERATION);
            AddFood(373, 8257, 0, 0f, pStatusEffectType.REGENERATION);
            AddFood(373, 8225, 0, 0f, pStatusEffectType.REGENERATION);
            AddFood(373, 8194, 0, 0f, pStatusEffectType.MOVEMENT_SPEED);
            AddFood(373, 8258, 0, 0f, pStatusEffectType.MOVEMENT_SPEED);
            AddFood(373, 8226, 0, 0f, pStatusEffectType.MOVEMENT_SPEED);
            AddFood(373, 8195, 0, 0f, pStatusEffectType.FIRE_RESISTANCE);
            AddFood(373, 8259, 0, 0f, pStatusEffectType.FIRE_RESISTANCE);
            AddFood(373, 8196, 0, 0f, pStatusEffectType.POISON);
            AddFood(373, 8260, 0, 0f, pStatusEffectType.POISON);
            AddFood(373, 8228, 0, 0f, pStatusEffectType.POISON);
            AddFood(373, 8197, 0, 0f, pStatusEffectType.INSTANT_HEALTH);
            AddFood(373, 8229, 0, 0f, pStatusEffectType.INSTANT_HEALTH);
            AddFood(373, 8198, 0, 0f, pStatusEffectType.NIGHT_VISION);
            AddFood(373, 8262, 0, 0f, pStatusEffectType.NIGHT_VISION);
            AddFood(373, 8200, 0, 0f, pStatusEffectType.WEAKNESS);
            AddFood(373, 8264, 0, 0f, pStatusEffectType.WEAKNESS);
            AddFood(373, 8201, 0, 0f, pStatusEffectType.STRENGTH);
            AddFood(373, 8265, 0, 0f, pStatusEffectType.STRENGTH);
            AddFood(373, 8233, 0, 0f, pStatusEffectType.STRENGTH);
            AddFood(373, 8202, 0, 0f, pStatusEffectType.SLOWNESS);
            AddFood(373, 8266, 0, 0f, pStatusEffectType.SLOWNESS);
            AddFood(373, 8234, 0, 0f, pStatusEffectType.SLOWNESS);
            AddFood(373, 8203, 0, 0f, pStatusEffectType.JUMP_BOOST);
            AddFood(373, 8267, 0, 0f, pStatusEffectType.JUMP_BOOST);
            AddFood(373, 8235, 0, 0f, pStatusEffectType.JUMP_BOOST);
            AddFood(373, 8204, 0, 0f, pStatusEffectType.INSTANT_DAMAGE);
            AddFood(373, 8236, 0, 0f, pStatusEffectType.INSTANT_DAMAGE);
            AddFood(373, 8205, 0, 0f, pStatusEffectType.WATER_BREATHING);
            AddFood(373, 8269, 0, 0f, pStatusEffectType.WATER_BREATHING);
            AddFood(373, 8206, 0, 0f, pStatusEffectType.INVISIBILITY);
            AddFood(373, 8270, 0, 0f, pStatusEffectType.INVISIBILITY);
        }

        /// <summary>
        /// Empties the table, after which GetStat returns default stats and GetStatusEffect returns
        /// null for every item. It hands back no further objects to release.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _foods.Clear();
            return null;
        }

        /// <summary>
        /// Returns the stored stats for (id, metadata), or default(FoodStats) when the pair is
        /// unknown: zero food, zero saturation and a null effect list. Milk also has zero food and
        /// saturation but a non-null empty list, so a null StatusEffects is what marks a missing
        /// item. Example: GetStat(349, 3) gives 1 food, 0.2 saturation and HUNGER, POISON, NAUSEA.
        /// </summary>
        public FoodStats GetStat(int id, int metadata = 0)
        {
            var itemKey = new ItemKey(id, metadata);

            if (_foods.ContainsKey(itemKey))
            {
                return _foods[itemKey];
            }

            return default(FoodStats);
        }

        /// <summary>
        /// Returns the entry's effect list, or null when the pair is unknown; an empty list means a
        /// known item with no effects. The list returned is the one held in the table, so a caller
        /// that changes it changes what later calls see.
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

        /// <summary>
        /// Registers an item under metadata 0; the params array may be empty, as it is for milk.
        /// </summary>
        private void AddFood(int id, short foodLevel, float saturationLevel, params pStatusEffectType[] statusEffects)
        {
            var itemKey = new ItemKey(id, 0);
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

        /// <summary>
        /// Copies the effects into a new List, so later changes to the passed array do not reach
        /// the stats. A call with no effects yields an empty list; only an explicit null array
        /// leaves StatusEffects null.
        /// </summary>
        public FoodStats(short foodLevel, float saturationLevel, params pStatusEffectType[] statusEffects)
        {
            FoodLevel = foodLevel;
            SaturationLevel = saturationLevel;
            StatusEffects = statusEffects != null ? new List<pStatusEffectType>(statusEffects) : null;
        }
    }
}
