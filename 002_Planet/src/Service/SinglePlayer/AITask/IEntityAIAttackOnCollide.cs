/*
 * Declares a melee task configured for a mob with a findIfCantSeen flag; one Initialize overload
 * also takes a System.Type.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIAttackOnCollide : IEntityAIBase
    {
        IEntityAIBase Initialize(IMob mob, System.Type type, bool findIfCantSeen);
        IEntityAIBase Initialize(IMob mob, bool findIfCantSeen);
    }
}
