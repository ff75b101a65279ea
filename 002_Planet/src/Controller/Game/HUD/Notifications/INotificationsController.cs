/*
 * View controller contract initialized with an AnchorAdvanced. ShowTopLabelMessage takes fade and
 * sound flags that both default to true.
 */
using Planet.Tools.NGUIExtensions;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Notifications
{
    public interface INotificationsController : IViewController
    {
        void Initialize(AnchorAdvanced anchorAdvanced);
        void ShowGoalComplete();
        void ShowTopLabelMessage(string message, bool fade = true, bool sound = true);
    }
}
