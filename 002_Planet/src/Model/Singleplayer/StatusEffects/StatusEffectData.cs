/*
 * Holds the duration, level and chance of one effect from one item, all fixed at construction.
 * DurationPerTicks scales the duration by 20, so 45 gives 900 ticks.
 */
namespace Planet.Model.Singleplayer.StatusEffects
{
    public class StatusEffectData
    {
        public float Chance { get; protected set; }

        public int Duration { get; protected set; }
        public int DurationPerTicks => Duration * 20;

        public int Level { get; protected set; }

        public StatusEffectData(int duration, int level, float chance = 1f)
        {
            Duration = duration;
            Level = level;
            Chance = chance;
        }
    }
}
