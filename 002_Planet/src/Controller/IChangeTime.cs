/*
 * Contract for setting the game time to a tick count or advancing it by a number of ticks.
 */
namespace Planet.Controller
{
    public interface IChangeTime
    {
        void AddTicks(long ticks);

        void Initialize(long ticks);
    }
}
