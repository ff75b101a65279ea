/*
 * Declares a releasable mob spawner: Initialize takes a chunklet look radius, Start takes a
 * survival flag, and paired Increment and Decrement calls raise and lower the count for each
 * CreatureType.
 */
using Planet.Enums;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface IMobGeneratorService : IReleasable
    {
        void DecrementMobsCount(CreatureType type);
        void ForceGenerateMobs();
        void IncrementMobsCount(CreatureType type);
        void Initialize(int chunkletLookRadius);
        void Start(bool isSurvival);
        void Stop();
    }
}
