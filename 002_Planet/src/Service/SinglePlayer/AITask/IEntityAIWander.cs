/*
 * Declares a task configured with a mob and a chance that defaults to 120.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIWander : IEntityAIBase
    {
        IEntityAIBase Initialize(IMob mob, int chance = 120);
    }
}
