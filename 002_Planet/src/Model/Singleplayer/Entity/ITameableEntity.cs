/*
 * Contract for an ageable entity that can be tamed. It exposes its taming component, taming item
 * ids as shorts, a skin id, a staying toggle and an attack filter.
 */
using System.Collections.Generic;
using protocol;
using Planet.Controller.Environment;

namespace Planet.Model.Singleplayer.Entity
{
    public interface ITameableEntity : IAgeableEntity
    {
        bool IsStaying { get; set; }
        ISingleplayerTame Tame { get; }
        byte TameSkinId { get; }
        HashSet<short> TamingItems { get; }
        void SetTame(ITameableEntity entity);
        bool ShouldAttackEntity(ILivingEntity target);
        void ToggleStaying();
    }
}
