/*
 * Picks random target positions for mobs from x and z, optionally towards or away from a given
 * position. Each result is a nullable Vector3, so callers must handle null.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Tools
{
    public interface IRandomPositionGenerator
    {
        Vector3? FindRandomTarget(IMob mob, int x, int z, bool isFall = true);

        Vector3? FindRandomTargetBlockAwayFrom(ILivingEntity livingEntity, int x, int z, Vector3 position, bool isFall = true);

        Vector3? FindRandomTargetBlockTowards(IMob mob, int x, int z, Vector3 targetPosition, bool isFall = true);
    }
}
