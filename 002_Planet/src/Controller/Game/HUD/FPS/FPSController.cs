/*
 * Thin wrapper over the FPS counter view that exposes its sprite widget and forwards anchoring
 * calls, holding no state of its own.
 */
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HUD.FPS;

namespace Planet.Controller.Game.HUD.FPS
{
    internal class FPSController : ViewController, IFPSController
    {
        private readonly IFPSView _view;
        
        public UISprite Widget => _view.Widget;
        
        public FPSController(IFPSView view) :
            base(view)
        {
            _view = view;
        }
        
        public void SetAnchor(AnchorAdvanced anchorAdvanced)
        {
            _view.SetAnchor(anchorAdvanced);
        }
    }
}
