using Planet.Tools.NGUIExtensions;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.FPS
{
   /// <summary>
   /// Frame-rate display exposed as an NGUI sprite so it can be anchored.
   /// </summary>
   public interface IFPSView : IView
   {
      UISprite Widget { get; }
      /// <summary>
      /// AnchorAdvanced comes from the project's NGUI extensions, not NGUI itself.
      /// </summary>
      void SetAnchor(AnchorAdvanced anchor);
   }
}
