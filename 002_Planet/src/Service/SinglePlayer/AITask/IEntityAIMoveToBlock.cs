/*
 * Declares a task configured with a mob and an integer distance; Initialize returns
 * IEntityAIMoveToBlock.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIMoveToBlock : IEntityAIBase
    {
        IEntityAIMoveToBlock Initialize(IMob mob, int distance);
    }
}
