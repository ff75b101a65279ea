/*
 * Declares a nearest-target variant whose Initialize puts the predicate first and types it over
 * ILivingEntity, unlike the inherited overload, which takes an IMob predicate.
 */
using Planet.Model.Singleplayer.Entity;
using System;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAITargetNonTamed : IEntityAINearestAttackableTarget
    {
        IEntityAIBase Initialize(Func<ILivingEntity, bool> checkEntityTypePredicate, IMob mob, Type targetType, float distance, bool shouldCheckSight);
    }
}
