/*
 * Immutable spawn entry holding an entity type, its weight for SpawnList's weighted pick, and a
 * minimum and a maximum group count, all fixed by the constructor.
 */
using Planet.Enums;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class SpawnListEntry
    {
        #region Public Properties

        public EntityType EntityType { get; private set; }

        public int ItemWeight { get; private set; }

        public int MaxGroupCount { get; private set; }

        public int MinGroupCount { get; private set; }

        #endregion

        #region Constructors and Destructors

        public SpawnListEntry(EntityType entityType, int weight, int minGroupCount, int maxGroupCount)
        {
            ItemWeight = weight;
            EntityType = entityType;
            MinGroupCount = minGroupCount;
            MaxGroupCount = maxGroupCount;
        }

        #endregion
    }
}
