/*
 * Aggressive creeper contract with charging, a charged state and an explosion trigger.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface ICreeper : IAggresiveMob
    {
        bool IsCharged { get; }
        void Charge();
        void Explode();
    }
}
