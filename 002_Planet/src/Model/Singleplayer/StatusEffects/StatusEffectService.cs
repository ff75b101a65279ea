/*
 * Registry of how long, how strongly and how likely each item's status effects act, and of which
 * effect type an item stands for. The constructor fills three maps through AddStatusEffect:
 * per-type data keyed by item, a normal item-to-type map and a reverse one. GetEffectData answers
 * by effect type and item. GetEffectType answers by item alone and chooses the reverse map when
 * asked to and when that map holds the item. An omitted metadata argument means metadata 0, both
 * when storing and when looking up. Only the constructor and Release change the maps.
 */
using System.Collections.Generic;
using protocol;
using Zenjector.Interface;
using Planet.Tools.Extensions;
using static Planet.Tools.Extensions.EnumExtensions;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class StatusEffectService : IStatusEffectService
    {
        /// <summary>
        /// Maps an effect type to an inner map from (item id, metadata) to data. One item can
        /// appear under several types, as (322, 1) does under REGENERATION, INSTANT_HEALTH,
        /// FIRE_RESISTANCE and DAMAGE_RESISTANCE. Types are compared with
        /// StatusEffectsTypeComparer.
        /// </summary>
        private readonly Dictionary<pStatusEffectType, Dictionary<ItemKey, StatusEffectData>> _effectsData;
        /// <summary>
        /// Holds one type per item. Every normal registration overwrites the previous one, so an
        /// item with several effects keeps the last: (349, 3) ends as NAUSEA and (322, 1) as
        /// DAMAGE_RESISTANCE.
        /// </summary>
        private readonly Dictionary<ItemKey, pStatusEffectType> _effectTypes;
        /// <summary>
        /// Holds the types registered with isReverse, which here are only item 438 with metadata
        /// 8204, 8236, 8197 and 8229. Each of these items also has a normal entry of the opposite
        /// instant type.
        /// </summary>
        private readonly Dictionary<ItemKey, pStatusEffectType> _reverseEffectTypes;
        
        public StatusEffectService()
        {
            // Every map starts empty and is filled only by the calls below. Their order matters
            // wherever an item is registered more than once.
            _effectsData = new Dictionary<pStatusEffectType, Dictionary<ItemKey, StatusEffectData>>(new StatusEffectsTypeComparer());
            _effectTypes = new Dictionary<ItemKey, pStatusEffectType>();
            _reverseEffectTypes = new Dictionary<ItemKey, pStatusEffectType>();

            // The third argument is the chance, stored as given. Most entries use 1; these two
            // HUNGER entries use 0.3 and 0.8.
            AddStatusEffect(new StatusEffectData(30, 0, 0.3f), pStatusEffectType.HUNGER, 365);
            AddStatusEffect(new StatusEffectData(30, 0, 0.8f), pStatusEffectType.HUNGER, 367);
            AddStatusEffect(new StatusEffectData(15, 3, 1), pStatusEffectType.HUNGER, 349, 3);
            
            AddStatusEffect(new StatusEffectData(4, 0, 1), pStatusEffectType.POISON, 375);
            AddStatusEffect(new StatusEffectData(4, 0, 0.6f), pStatusEffectType.POISON, 394);
            AddStatusEffect(new StatusEffectData(45, 0, 1), pStatusEffectType.POISON, 373, 8196);
            AddStatusEffect(new StatusEffectData(90, 0, 1), pStatusEffectType.POISON, 373, 8260);
            AddStatusEffect(new StatusEffectData(21, 1, 1), pStatusEffectType.POISON, 373, 8228);
            AddStatusEffect(new StatusEffectData(60, 4, 1), pStatusEffectType.POISON, 349, 3);
            
            AddStatusEffect(new StatusEffectData(45, 0, 1), pStatusEffectType.REGENERATION, 373, 8193);
            AddStatusEffect(new StatusEffectData(90, 0, 1), pStatusEffectType.REGENERATION, 373, 8257);
            AddStatusEffect(new StatusEffectData(21, 1, 1), pStatusEffectType.REGENERATION, 373, 8225);
            AddStatusEffect(new StatusEffectData(5, 2, 1), pStatusEffectType.REGENERATION, 322);
            AddStatusEffect(new StatusEffectData(20, 2, 1), pStatusEffectType.REGENERATION, 322, 1);
            
            AddStatusEffect(new StatusEffectData(120, 0, 1), pStatusEffectType.INSTANT_HEALTH, 322);
            AddStatusEffect(new StatusEffectData(120, 3, 1), pStatusEffectType.INSTANT_HEALTH, 322, 1);
            
            // Instant entries use duration 0, hence 0 ticks; 8197 and 8229 differ only in level.
            AddStatusEffect(new StatusEffectData(0, 0, 1), pStatusEffectType.INSTANT_HEALTH, 373, 8197);
            AddStatusEffect(new StatusEffectData(0, 1, 1), pStatusEffectType.INSTANT_HEALTH, 373, 8229);
            AddStatusEffect(new StatusEffectData(0, 0, 1), pStatusEffectType.INSTANT_DAMAGE, 373, 8204);
            AddStatusEffect(new StatusEffectData(0, 1, 1), pStatusEffectType.INSTANT_DAMAGE, 373, 8236);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.FIRE_RESISTANCE, 373, 8195);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.FIRE_RESISTANCE, 373, 8259);
            AddStatusEffect(new StatusEffectData(300, 0, 1), pStatusEffectType.FIRE_RESISTANCE, 322, 1);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.STRENGTH, 373, 8201);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.STRENGTH, 373, 8265);
            AddStatusEffect(new StatusEffectData(90, 1, 1), pStatusEffectType.STRENGTH, 373, 8233);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.NIGHT_VISION, 373, 8198);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.NIGHT_VISION, 373, 8262);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.INVISIBILITY, 373, 8206);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.INVISIBILITY, 373, 8270);
            
            AddStatusEffect(new StatusEffectData(120, 0, 1), pStatusEffectType.WEAKNESS, 373, 8200);
            AddStatusEffect(new StatusEffectData(240, 0, 1), pStatusEffectType.WEAKNESS, 373, 8264);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.MOVEMENT_SPEED, 373, 8194); 
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.MOVEMENT_SPEED, 373, 8258);
            AddStatusEffect(new StatusEffectData(90, 1, 1), pStatusEffectType.MOVEMENT_SPEED, 373, 8226);
            
            AddStatusEffect(new StatusEffectData(90, 0, 1), pStatusEffectType.SLOWNESS, 373, 8202);
            AddStatusEffect(new StatusEffectData(20, 3, 1), pStatusEffectType.SLOWNESS, 373, 8234);
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.SLOWNESS, 373, 8266);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.WATER_BREATHING, 373, 8205);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.WATER_BREATHING, 373, 8269);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.JUMP_BOOST, 373, 8203);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.JUMP_BOOST, 373, 8267);
            AddStatusEffect(new StatusEffectData(90, 1, 1), pStatusEffectType.JUMP_BOOST, 373, 8235);
            
            // This entry is identical to the POISON entry for 375 above. AddStatusEffect
            // overwrites rather than throws, so repeats like this one and the 394 line below leave
            // the table as it was.
            AddStatusEffect(new StatusEffectData(4, 0, 1), pStatusEffectType.POISON, 375);
            AddStatusEffect(new StatusEffectData(300, 0, 1), pStatusEffectType.DAMAGE_RESISTANCE, 322, 1);
            AddStatusEffect(new StatusEffectData(4, 0, 0.6f), pStatusEffectType.POISON, 394);
            AddStatusEffect(new StatusEffectData(45, 0, 1), pStatusEffectType.POISON, 438, 8196);
            AddStatusEffect(new StatusEffectData(90, 0, 1), pStatusEffectType.POISON, 438, 8260);
            AddStatusEffect(new StatusEffectData(21, 1, 1), pStatusEffectType.POISON, 438, 8228);
            
            AddStatusEffect(new StatusEffectData(45, 0, 1), pStatusEffectType.REGENERATION, 438, 8193);
            AddStatusEffect(new StatusEffectData(90, 0, 1), pStatusEffectType.REGENERATION, 438, 8257);
            AddStatusEffect(new StatusEffectData(21, 1, 1), pStatusEffectType.REGENERATION, 438, 8225);
            // This has the same type and item as the earlier REGENERATION entry for 322, so this
            // level 1 data is what GetEffectData returns.
            AddStatusEffect(new StatusEffectData(5, 1, 1), pStatusEffectType.REGENERATION, 322);
            
            AddStatusEffect(new StatusEffectData(120, 0, 1), pStatusEffectType.INSTANT_HEALTH, 322);
            
            AddStatusEffect(new StatusEffectData(0, 0, 1), pStatusEffectType.INSTANT_HEALTH, 438, 8197);
            AddStatusEffect(new StatusEffectData(0, 1, 1), pStatusEffectType.INSTANT_HEALTH, 438, 8229);
            // Reverse entry: (438, 8204) stores INSTANT_HEALTH data in the reverse map, while the
            // normal INSTANT_DAMAGE registration below sets its normal type. So GetEffectType(438,
            // 8204) gives INSTANT_DAMAGE, and gives INSTANT_HEALTH only with isReverse true.
            AddStatusEffect(new StatusEffectData(0, 0, 1), pStatusEffectType.INSTANT_HEALTH, 438, 8204, true);
            AddStatusEffect(new StatusEffectData(0, 1, 1), pStatusEffectType.INSTANT_HEALTH, 438, 8236, true);
            
            AddStatusEffect(new StatusEffectData(0, 0, 1), pStatusEffectType.INSTANT_DAMAGE, 438, 8204);
            AddStatusEffect(new StatusEffectData(0, 1, 1), pStatusEffectType.INSTANT_DAMAGE, 438, 8236);
            // Mirror of the case above: 8197 and 8229 are INSTANT_HEALTH normally and
            // INSTANT_DAMAGE when reversed.
            AddStatusEffect(new StatusEffectData(0, 0, 1), pStatusEffectType.INSTANT_DAMAGE, 438, 8197, true);
            AddStatusEffect(new StatusEffectData(0, 1, 1), pStatusEffectType.INSTANT_DAMAGE, 438, 8229, true);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.FIRE_RESISTANCE, 438, 8195);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.FIRE_RESISTANCE, 438, 8259);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.STRENGTH, 438, 8201);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.STRENGTH, 438, 8265);
            AddStatusEffect(new StatusEffectData(90, 1, 1), pStatusEffectType.STRENGTH, 438, 8233);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.NIGHT_VISION, 438, 8198);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.NIGHT_VISION, 438, 8262);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.INVISIBILITY, 438, 8206);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.INVISIBILITY, 438, 8270);
            
            AddStatusEffect(new StatusEffectData(120, 0, 1), pStatusEffectType.WEAKNESS, 438, 8200);
            AddStatusEffect(new StatusEffectData(240, 0, 1), pStatusEffectType.WEAKNESS, 438, 8264);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.MOVEMENT_SPEED, 438, 8194);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.MOVEMENT_SPEED, 438, 8258);
            AddStatusEffect(new StatusEffectData(90, 1, 1), pStatusEffectType.MOVEMENT_SPEED, 438, 8226);
            
            AddStatusEffect(new StatusEffectData(90, 0, 1), pStatusEffectType.SLOWNESS, 438, 8202);
            AddStatusEffect(new StatusEffectData(20, 1, 1), pStatusEffectType.SLOWNESS, 438, 8234);
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.SLOWNESS, 438, 8266);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.WATER_BREATHING, 438, 8205);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.WATER_BREATHING, 438, 8269);
            
            AddStatusEffect(new StatusEffectData(180, 0, 1), pStatusEffectType.JUMP_BOOST, 438, 8203);
            AddStatusEffect(new StatusEffectData(480, 0, 1), pStatusEffectType.JUMP_BOOST, 438, 8267);
            AddStatusEffect(new StatusEffectData(90, 1, 1), pStatusEffectType.JUMP_BOOST, 438, 8235);
            AddStatusEffect(new StatusEffectData(15, 2, 1), pStatusEffectType.NAUSEA, 349, 3);
        }

        /// <summary>
        /// Clears only the per-type data. Afterwards GetEffectData returns null for everything,
        /// while GetEffectType still answers from the two type maps. No further objects are handed
        /// back for release.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _effectsData.Clear();
            return null;
        }

        /// <summary>
        /// Two-level lookup that returns null when the type has no entries or the item has none
        /// under that type. For example, GetEffectData(POISON, 373) is null because 373 was
        /// registered only with potion metadata.
        /// </summary>
        public StatusEffectData GetEffectData(pStatusEffectType effectType, int id, int metadata = 0)
        {
            if (_effectsData.ContainsKey(effectType))
            {
                var itemKey = new ItemKey(id, metadata);

                if (_effectsData[effectType].ContainsKey(itemKey))
                {
                    return _effectsData[effectType][itemKey];
                }
                return null;
            }
            
            return null;
        }

        /// <summary>
        /// Uses the reverse map only when isReverse is true and the item is in it, and otherwise
        /// the normal map. A reverse request for 375 therefore falls back to POISON.
        /// </summary>
        public pStatusEffectType GetEffectType(int id, int metadata = 0, bool isReverse = false)
        {
            var itemKey = new ItemKey(id, metadata);

            if (isReverse && _reverseEffectTypes.ContainsKey(itemKey))
            {
                return _reverseEffectTypes[itemKey];
            }
            
            // Dictionary indexer: an item with no normal registration throws KeyNotFoundException
            // here rather than returning a default.
            return _effectTypes[itemKey];
        }
        
        /// <summary>
        /// Creates the inner map for a type on first use, then sets the data by indexer, so a
        /// repeated type and item replaces the earlier data. isReverse decides which type map the
        /// item goes into, and the other map is left untouched.
        /// </summary>
        private void AddStatusEffect(StatusEffectData data, pStatusEffectType effectType, int id, int metadata = 0, bool isReverse = false)
        {
            if (!_effectsData.ContainsKey(effectType))
            {
                _effectsData[effectType] = new Dictionary<ItemKey, StatusEffectData>();
            }
            var itemKey = new ItemKey(id, metadata);
            _effectsData[effectType][itemKey] = data;

            if (isReverse)
            {
                _reverseEffectTypes[itemKey] = effectType;
            }
            else
            {
                _effectTypes[itemKey] = effectType;
            }
        }
    }
}
