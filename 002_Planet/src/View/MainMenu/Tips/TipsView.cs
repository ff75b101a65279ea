/*
 * Tips view for the main menu, built on the shared slider view and tied to the Tips prefab under
 * UIRoot/MainMenu. The only behaviour it adds is writing text into the label at
 * Background/CountLabel.
 */
using Planet.Ads;
using Planet.Service.Localization;
using Planet.View.ProgressBar;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.MainMenu.Tips
{
    internal class TipsView : SliderView, ITipsView
    {
        [Specify("Background/CountLabel")]
        private UILabel _countLabel;

        public TipsView([Resource("Prefabs/View/MainMenu/Tips", ScenePath = "UIRoot/MainMenu")] TestableGameObject obj,
        IUIRootInheritor uiRootInheritor,
        ILocalizationService localizationService) : base(obj, uiRootInheritor, localizationService)
        {
        }

        /// <summary>
        /// The caller formats the text; it is assigned exactly as given.
        /// </summary>
        public void SetCountLabelText(string text)
        {
            _countLabel.text = text;
        }
    }
}
