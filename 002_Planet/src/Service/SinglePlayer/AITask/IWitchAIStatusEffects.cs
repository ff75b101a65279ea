/*
 * Declares a task bound to an IWitch, with a float distance.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IWitchAIStatusEffects : IEntityAIBase
    {
        IEntityAIBase Initialize(IWitch mob, float dist);
    }
}
