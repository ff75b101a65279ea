/*
 * TNT entity contract with two Activate overloads: one takes a flint flag, the other an explicit
 * tick count.
 */
namespace Planet.Model.Singleplayer.Entity
{
    public interface ISingleplayerTNT : ISingleplayerEntity
    {
        int TicksToExplosion { get; }
        void Activate(bool isFlintActivate = false);
        void Activate(int ticksToExplosion);
    }
}
