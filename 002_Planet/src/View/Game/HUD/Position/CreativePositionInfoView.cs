/*
 * Position HUD variant whose frame can become a clickable bar that raises PositionBarClicked.
 * SetMapSupportedState enables the frame and wires its click, widens the widget and records the
 * new anchors as OriginalAnchors, so that SetOffset works from the wider layout. Release clears
 * the event subscribers.
 */
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Position
{
    internal class CreativePositionInfoView : PositionInfoView, ICreativePositionInfoView
    {
        public event System.Action PositionBarClicked;

        public CreativePositionInfoView(
            [Resource("Prefabs/View/Game/HUD/PositionInfo", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            ILocalizationService localizationService)
            : base(obj, uiRootInheritor, localizationService)
        {
        }

        public void SetMapSupportedState(bool isSupported)
        {
            PositionFrame.enabled = isSupported;
            // Listeners are cleared first so repeated calls don't stack click handlers.
            UIEventListener.Get(PositionFrame.gameObject).Clear();

            if (isSupported)
            {
                // The clicked GameObject passed to the handler is ignored.
                UIEventListener.Get(PositionFrame.gameObject).onClick += go => OnPositionBarClicked();

                if (DeviceInfo.IsDebugBuild)
                {
                    // Debug builds show the position label, so its anchors are widened with the
                    // bar.
                    PositionLabel.leftAnchor.absolute = -39;
                    PositionLabel.rightAnchor.absolute = 161;
                }

                // Replaces the base layout of -97..97 with -159..35. Because the snapshot is taken
                // after this, later SetOffset calls shift from the wider layout. When isSupported
                // is false the anchors are left as they are.
                Widget.SetUnifiedAnchor(Widget.bottomAnchor.target, -159, 35, -36, 0);
                OriginalAnchors = Widget.GetAnchorsAbsolute();
            }
        }

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            // Removes every subscriber before the base release runs.
            PositionBarClicked = null;
            return base.Release();
        }

        private void OnPositionBarClicked()
        {
            // A null check is needed because nothing may be subscribed.
            if (PositionBarClicked != null)
            {
                PositionBarClicked();
            }
        }
    }
}
