/*
 * Controls a regions map window that shows a list of regions with an optional home button and
 * passes the view's clicks on to listeners. Teleporting to a region closes the window and raises
 * Closed with Positive and that region. The home button raises Closed with Neutral and no region.
 * A click on a closed region is forwarded without closing anything. An ordinary close raises
 * Closed with Negative, while a forced close clears all Closed subscribers instead of notifying
 * them.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Game.Windows.RegionsMapWindowView;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.RegionsMapWindow
{
    public class RegionsMapWindowController : OffsettableViewController, IRegionsMapWindowController
    {
        #region Events
        public event Action<WindowButtonType, pMapRegion> Closed;

        /// <summary>
        /// Raised for clicks on closed regions; the window stays open.
        /// </summary>
        public event Action<pMapRegion> ClosedRegionClicked;
        #endregion

        private readonly IRegionsMapWindowView _view;

        public void Show(List<pMapRegion> pMapRegions, bool showHomeButton)
        {
            ShowView();
            _view.Initialize(pMapRegions, showHomeButton);
        }

        /// <summary>
        /// Adds the view to the releasable list from the base, so it is released together with the
        /// controller.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            var pool = base.Release();
            pool.Add(_view);
            return pool;
        }

        public override void Close(bool forcibly = false)
        {
            base.Close(forcibly);

            if (forcibly)
            {
                // A forced close drops every Closed subscriber, so later closes reach none of the
                // current listeners.
                Closed = null;
                return;
            }

            OnClosed();
        }

        private void ViewOnClosedRegionClicked(pMapRegion mapRegion)
        {
            ClosedRegionClicked?.Invoke(mapRegion);
        }

        private void ViewOnHomeButtonClicked()
        {
            // The base Close is used so that the override's Negative notification is skipped in
            // favour of Neutral.
            base.Close(false);
            OnClosed(WindowButtonType.Neutral);
        }

        private void ViewOnTeleportToRegionClicked(pMapRegion mapRegion)
        {
            // The base Close is used here too, so listeners get one Positive notification carrying
            // the chosen region.
            base.Close(false);
            OnClosed(WindowButtonType.Positive, mapRegion);
        }

        public RegionsMapWindowController(IViewStack viewStack, IAdsToolsController adsToolsController,
            IRegionsMapWindowView view) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _view.TeleportToRegionClicked += ViewOnTeleportToRegionClicked;
            _view.ClosedRegionClicked += ViewOnClosedRegionClicked;
            _view.HomeButtonClicked += ViewOnHomeButtonClicked;
        }

        /// <summary>
        /// Defaults give Negative with no region, the result of an ordinary Close.
        /// </summary>
        protected virtual void OnClosed(WindowButtonType windowButtonType = WindowButtonType.Negative, pMapRegion mapRegion = null)
        {
            Closed?.Invoke(windowButtonType, mapRegion);
        }

        /// <summary>
        /// No ads are shown for this window.
        /// </summary>
        protected override bool ShowAds => false;
    }
}
