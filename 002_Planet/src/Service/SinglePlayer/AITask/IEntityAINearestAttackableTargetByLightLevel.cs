/*
 * Declares a nearest-target variant whose Initialize adds an integer light level to the type,
 * distance, chance and sight settings.
 */
using Planet.Model.Singleplayer.Entity;
using System;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAINearestAttackableTargetByLightLevel : IEntityAINearestAttackableTarget
    {
        IEntityAIBase Initialize(IMob mob, Type type, float distance, int chance, bool shouldCheckSight, int lightLevel);
    }
}
