/*
 * Throwable projectile view that is initialized from an item stack plus a protocol map entity.
 */
using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;

namespace Planet.View.Entity
{
    public interface ISplashEntityView : IThrowableEntityView
    {
        void Initialize(ItemStack itemStack, protocol.pMapEntity mapEntity);
    }
}
