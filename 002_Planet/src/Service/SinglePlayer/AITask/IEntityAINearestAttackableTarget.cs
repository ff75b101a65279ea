/*
 * Declares a targeting task set up with a target Type, a distance, an integer chance and a
 * sight-check flag.
 */
using Planet.Model.Singleplayer.Entity;
using System;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAINearestAttackableTarget : IEntityAITarget
    {
        IEntityAIBase Initialize(IMob mob, Type type, float distance, int chance, bool shouldCheckSight);
        /// <summary>
        /// This overload adds a Func&lt;IMob, bool&gt; predicate after the same five settings.
        /// </summary>
        IEntityAIBase Initialize(IMob mob, Type type, float distance, int chance, bool shouldCheckSight, Func<IMob, bool> checkEntityTypePredicate);
    }
}
