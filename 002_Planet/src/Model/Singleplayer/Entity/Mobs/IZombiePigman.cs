/*
 * Contract for a zombie pigman, both zombie and aggressive mob, that can be made angry.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface IZombiePigman : IZombie, IAggresiveMob
    {
        bool IsAngry { get; }
        void BeAngry();
    }
}
