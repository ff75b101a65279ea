/*
 * Declares a targeting task configured with a mob and a broadcastTarget flag.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIHurtByTarget : IEntityAITarget
    {
        IEntityAIBase Initialize(IMob mob, bool broadcastTarget);
    }
}
