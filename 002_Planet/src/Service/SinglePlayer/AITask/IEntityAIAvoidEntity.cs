/*
 * Declares a task set up with a mob, a Type and a distance; Initialize returns
 * IEntityAIAvoidEntity rather than the base interface.
 */
using Planet.Model.Singleplayer.Entity;
using System;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIAvoidEntity : IEntityAIBase
    {
        IEntityAIAvoidEntity Initialize(IMob mob, Type classType, float distance);
    }
}
