/*
 * Aggressive witch contract that attacks an entity with a splash potion chosen by metadata and has
 * a settable PotionDrop value.
 */
using Planet.Model.Map.Item;
using protocol;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface IWitch : IAggresiveMob
    {
        int PotionDrop { get; set; }
        void AttackEntityWithSplashPotion (ISingleplayerEntity livingEntity, int metadata);
    }
}
