/*
 * Aggressive slime contract with a read-write integer size.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface ISlime : IAggresiveMob
    {
        int SlimeSize { get; set; }
    }
}
