/*
 * Declares a per-mob sight helper: Initialize binds an IMob, CanSee takes an optional
 * forceFullCheck flag that defaults to false, and ClearSensingCache is its reset hook.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntitySenses
    {
        bool CanSee(ILivingEntity targetEntity, bool forceFullCheck = false);
        void ClearSensingCache();
        IEntitySenses Initialize(IMob entity);
    }
}
