/*
 * Tameable ocelot contract that exposes its sit AI task.
 */
using Planet.Service.Singleplayer.AITask;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface IOcelot : ITameableEntity
    {
        IEntityAISit AiSit { get; }
    }
}
