/*
 * Declares a task that its Initialize overload configures from an ISlime.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIHop : IEntityAIBase
    {
        IEntityAIBase Initialize(ISlime slime);
    }
}
