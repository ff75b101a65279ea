/*
 * Runtime record of one active status effect: its type, level, remaining ticks and start tick,
 * plus display helpers for the UI. Each Tick call counts the effect down by one tick. Time turns
 * the remaining ticks into a short clock string, and DisplayName adds a Roman numeral for levels
 * above zero. Sorting through CompareTo puts effects with more ticks left first.
 */
using System;
using System.Collections.Generic;
using Planet.Tools;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.StatusEffects
{
    public class StatusEffect : IComparable
    {
        /// <summary>
        /// Any type listed here makes an effect negative; the constructor treats every other type
        /// as positive.
        /// </summary>
        private static readonly List<pStatusEffectType> NegativeStatusEffects = new List<pStatusEffectType>
        {
            pStatusEffectType.POISON,
            pStatusEffectType.MINING_SPEED_DEBUFF,
            pStatusEffectType.SLOWNESS,
            pStatusEffectType.PERMAFROST,
            pStatusEffectType.HOLE
        };

        public long CurrentTicks { get; set; }

        /// <summary>
        /// The level is shown one higher as a Roman numeral, and level 0 gets none: level 1 reads
        /// "II" and level 4 reads "V". Levels above 9 make ToRoman throw.
        /// </summary>
        public string DisplayName
            =>
            $"{LanguageWrapper.Get(Type.FastToString(), "StatusEffects")} {(Level > 0 ? ToRoman(Level + 1) : string.Empty)}";

        public int Level { get; set; }
        public bool Positive { get; private set; }
        public long StartActivateTime { get; private set; }
        public int TicksLeft { get; set; }

        public string Time
        {
            get
            {
                // Ticks become whole seconds at 20 per second through integer division, e.g. 2450
                // ticks gives 122 s, shown as "02m:02s"; the format widens to hours or days when
                // those are nonzero.
                var t = TimeSpan.FromSeconds(TicksLeft / 20);
                if(t.Days > 0) return $"{t.Days:0}d:{t.Hours:00}h";
                if(t.Hours > 0) return $"{t.Hours:00}h:{t.Minutes:00}m";
                return $"{t.Minutes:00}m:{t.Seconds:00}s";
            }
        }

        public pStatusEffectType Type { get; set; }

        public StatusEffect(int level, int ticksLeft, pStatusEffectType type, long ticks)
        {
            Level = level;
            TicksLeft = ticksLeft;
            Type = type;
            StartActivateTime = ticks;

            Positive = !NegativeStatusEffects.Contains(type);
        }

        public int CompareTo(object obj)
        {
            if(obj == null) return 1;

            var sobj = obj as StatusEffect;
            // Returns the other effect's ticks minus this one's, so a larger TicksLeft sorts
            // earlier; a null argument sorts before any effect.
            if(sobj != null) return sobj.TicksLeft - TicksLeft;
            throw new ArgumentException("Object is not a StatusEffect");
        }

        public void Tick()
        {
            TicksLeft--;
        }

        public override string ToString()
        {
            return
                $"StatusEffect [type:{Type.FastToString()}, ticks_left: {TicksLeft}, level: {Level}, start_time: {StartActivateTime}]";
        }

        /// <summary>
        /// Builds the numeral by greedily peeling off the largest symbol, e.g. 7 becomes "V" +
        /// ToRoman(2), giving "VII"; 0 gives an empty string and values outside 0..10 throw.
        /// </summary>
        private static string ToRoman(int number)
        {
            if(number < 0 || number > 10)
                throw new ArgumentOutOfRangeException(nameof(number), number, "insert value between 1 and 10");

            if(number < 1) return string.Empty;
            if(number >= 10) return "X" + ToRoman(number - 10);
            if(number >= 9) return "IX" + ToRoman(number - 9);
            if(number >= 5) return "V" + ToRoman(number - 5);
            if(number >= 4) return "IV" + ToRoman(number - 4);
            if(number >= 1) return "I" + ToRoman(number - 1);

            throw new ArgumentOutOfRangeException(nameof(number), number, "something bad happened");
        }
    }
}
