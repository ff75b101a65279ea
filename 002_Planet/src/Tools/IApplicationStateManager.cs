/*
 * Holds the current ApplicationState, changed through SetState and compared through
 * IsCurrentApplicationStateEqualTo. It also exposes a settable PlayerOnMap flag.
 */
using Planet.Enums;

namespace Planet.Tools
{
    public interface IApplicationStateManager
    {
        void SetState(ApplicationState newState);

        ApplicationState CurrentState { get; }

        bool PlayerOnMap { get; set; }

        bool IsOnMap();

        bool IsCurrentApplicationStateEqualTo(ApplicationState state);
    }
}
