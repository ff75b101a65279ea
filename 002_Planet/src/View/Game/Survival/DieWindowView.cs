using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Module;
using UnityEngine;
using Planet.Tools.Extensions;

namespace Planet.View.Game.Survival
{
    /// <summary>
    /// Death message with Respawn as its negative button and, where creative play is offered, Play
    /// creative as its positive one. It closes only through its buttons.
    /// </summary>
    internal class DieWindowView : DialogWindowView, IDieWindowView
    {
        private readonly AnchorAdvanced _negativeButtonOriginalAnchor;

        public DieWindowView([Resource("Prefabs/View/Shared/Windows/DialogWindow", Name = "DieWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor inheritor, ILocalizationService localizationService) : base(obj, inheritor, localizationService)
        {
            _negativeButtonOriginalAnchor = NegativeButton.Background.GetAnchorsAdvanced();
            CloseByOutsideClick = false;
        }

        /// <summary>
        /// Without the creative button, Respawn is alone and moves to the middle.
        /// </summary>
        public void SetNegativeButtonAnchors(bool enableCreativeButton)
        {
            PositiveButton.Enabled = enableCreativeButton;
            if (enableCreativeButton)
            {
                NegativeButton.Background.SetAnchorAdvanced(_negativeButtonOriginalAnchor);
                return;
            }

            NegativeButton.Background.SetAnchor((Transform) null);
            NegativeButton.Background.SetLocalPositionX(0);
        }
    }
}
