/*
 * Declares screen-to-world interaction queries. Finger positions are tested against blocks and
 * enemies, and nearby arrows, items and enemies are listed. Bounding boxes are mapped to block
 * coordinates.
 */
using Planet.Model.Entity;
using Planet.Tools.Map;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Survival
{
    [Wrappable]
    public interface IEntityInteractionService : IReleasable
    {
        bool CheckIntersectionBetweenBlockAndEnemies(Vector2 fingerPosition);

        ILivingMapEntity FindEntityInteraction(Vector2 fingerPosition);

        List<IArrowEntity> GetArrowEntities();

        List<IMapEntity> GetDroppableItemEntitiesNearPlayer();

        List<ILivingMapEntity> GetEnemiesWithinAttackingZone();

        /// <summary>
        /// The result is nullable. shouldBeHidden is always assigned on return, as C# requires for
        /// out parameters.
        /// </summary>
        Vector3? ProjectileEntityCheckIntersection(long projectileEntityId, long shooterId, Ray ray, float distance, out bool shouldBeHidden);

        List<Vector3i> GetBlocksWithinAABB(Bounds entityAABB);
    }
}
