/*
 * Window for entering a bad-review text, reusing the multiple-input window loaded from its prefab
 * into the modal windows panel. It ignores configuration requests and cannot be closed by clicking
 * outside it.
 */
using Planet.View.UIRootInheritor;
using Planet.Controller;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.MultipleInputWindow
{
    public class BadReviewInputWindowView : MultipleInputWindowView, IBadReviewInputWindowView
    {
        public BadReviewInputWindowView(
            [Resource("Prefabs/View/Shared/Windows/BadReviewInputWindow", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher, IUIRootInheritor inheritor,
            [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont,
            IUnityEventService eventService, ILocalizationService localizationService)
            : base(
                obj, delayedStartLauncher, inheritor, unityFont, nguiFont, eventService, localizationService)
        {
        }

        /// <summary>
        /// Left empty, so no configuration passed in alters the inherited window.
        /// </summary>
        public override void SetConfiguration(Configuration configuration)
        {
        }

        public override void Show()
        {
            // Set before base Show runs, so the window opens with outside clicks not closing it.
            CloseByOutsideClick = false;
            base.Show();
        }
    }
}
