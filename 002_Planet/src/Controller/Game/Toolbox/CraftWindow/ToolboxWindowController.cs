/*
 * Base for toolbox windows. It adds an ad-display rule to the offsettable view controller and puts
 * the toolbox view on the release list.
 */
using Planet.Ads;
using Planet.Controller.Shared.AdsTools;
using Planet.Tools;
using Planet.View;
using Planet.View.Game.Toolbox;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.CraftWindow
{
    public class ToolboxWindowController : OffsettableViewController, IToolboxWindowController
    {
        private readonly IToolboxViewBase _view;

        protected ToolboxWindowController(IToolboxViewBase view, IViewStack viewStack, IAdsToolsController adsToolsController)
            : base(viewStack, adsToolsController, view)
        {
            _view = view;
        }

        /// <summary>
        /// Ads show when banner ads are disabled, or when a banner configuration exists and the
        /// base rule agrees; &amp;&amp; binds tighter than ||.
        /// </summary>
        protected override bool ShowAds
        {
            get
            {
                return AdsToolsController.BannerConfiguration != null && base.ShowAds ||
                    !AdsToolsController.BannerAdsEnabled;
            }
        }

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            var list = base.Release();
            list.Add(_view);
            return list;
        }
    }
}
