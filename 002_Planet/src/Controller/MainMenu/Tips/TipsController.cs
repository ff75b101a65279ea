/*
 * Shows the tips slider with a "current/total" counter. The counter starts at 1 in the
 * constructor; each ShowView initializes for AllowedGameTypes, shows the view, advances
 * LastShownSlide by one and redraws the slide, so each opening moves on a tip. SetSlide adds the
 * counter text after the base changes slide.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Slider;
using Planet.Service.Configuration;
using Planet.View;
using Planet.View.MainMenu.Tips;
using UnityEngine;

namespace Planet.Controller.MainMenu.Tips
{
    internal sealed class TipsController : SliderController, ITipsController
    {
        private readonly ITipsView _view;

        public TipsController(IViewStack viewStack, IAdsToolsController adsToolsController, ITipsView view, IConfigurationService configurationService) : base(viewStack, adsToolsController, view, configurationService)
        {
            _view = view;

            LastShownSlide = 1;
        }

        public override void ShowView(bool nonStackable)
        {
            Initialize(AllowedGameTypes);
            base.ShowView(nonStackable);
            // Advanced before SetSlide(false), so the first opening shows the counter as "2/"
            // followed by TipsCount.
            LastShownSlide++;
            SetSlide(false);
        }

        protected override void SetSlide(bool next)
        {
            base.SetSlide(next);
            _view.SetCountLabelText($"{LastShownSlide}/{TipsCount}");
        }
    }
}
