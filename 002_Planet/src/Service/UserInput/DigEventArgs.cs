/*
 * Holds when a dig began and its delay, passed along with each Dig event that TouchInputController
 * relays from the finger input service.
 */
namespace Planet.Service.UserInput
{
    public class DigEventArgs
    {
        public DigEventArgs(float timeDigStart, float digTimeDelay)
        {
            TimeDigStart = timeDigStart;
            DigTimeDelay = digTimeDelay;
        }

        public float DigTimeDelay { get; set; }

        public float TimeDigStart { get; set; }
    }
}
