/*
 * Declares a hurt-by-target variant that adds an Initialize overload taking an IZombiePigman.
 */
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIHurtByAggressor : IEntityAIHurtByTarget
    {
        IEntityAIBase Initialize(IZombiePigman zombiePigman);
    }
}
