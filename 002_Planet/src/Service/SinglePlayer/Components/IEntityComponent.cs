/*
 * Declares a component bound to an ILivingEntity owner through Initialize.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.Components
{
    public interface IEntityComponent: IComponent
    {
        void Initialize(ILivingEntity owner);
    }
}
