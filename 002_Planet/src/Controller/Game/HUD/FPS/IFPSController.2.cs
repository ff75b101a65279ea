using Planet.Tools.NGUIExtensions;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.FPS
{
    /// <summary>
    /// Frame rate display, anchored like other HUD widgets.
    /// </summary>
    public interface IFPSController : IViewController
    {
        UISprite Widget { get; }

        void SetAnchor(AnchorAdvanced anchorAdvanced);
    }
}
