/*
 * Contract for a HUD notifications view that shows center and top label messages and exposes a
 * fade flag.
 */
using Planet.Tools.NGUIExtensions;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Notifications
{
   public interface INotificationsView : IView
   {
      bool IsFade { get; }
      void Initialize(AnchorAdvanced anchorAdvanced);
      void ShowCenterLabelMessage(string message);
      /// <summary>
      /// When the caller omits it, fade is true.
      /// </summary>
      void ShowTopLabelMessage(string description, bool fade = true);
   }
}
