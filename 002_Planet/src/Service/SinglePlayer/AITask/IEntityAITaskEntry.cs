/*
 * Pairs an AI task with its integer priority, both read-only.
 */
using Planet.Model.Singleplayer.Entity;
using System;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAITaskEntry
    {
        IEntityAIBase Action { get; }
        int Priority { get; }
    }
}
