/*
 * Shows the regions as a scrollable grid of pooled items and turns clicks into events. Initialize
 * returns the previous items to the pool and sorts the regions into rows. It then creates one item
 * per region, wires each item's click to the teleport event or the closed-region event according
 * to the region's template id, lays out the grid and resets scrolling. The back and close buttons
 * both call OnEscapePressed, and the home button raises its own event. Release hands the item
 * factory to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Ads;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Shared.MapRegionItem;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using IView = Planet.View.IView;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.RegionsMapWindowView
{
    public class RegionsMapWindowView : OffsettableView, IRegionsMapWindowView
    {
        [Specify("BackgroundInner/BackButton")]
        private readonly UIButtonAdv _backButton;

        [Specify]
        private readonly UISprite _background;

        [Specify("BackgroundInner/TopStrip/CloseBtn")]
        private readonly UIButtonAdv _closeButton;

        [Specify("BackgroundInner/Map/Panel/Parent/DragScrollView/Grid")]
        private readonly UIGrid _grid;

        [Specify("BackgroundInner/HomeButton")]
        private readonly UIButtonAdv _homeButton;

        [Specify("BackgroundInner/Map/Panel/Parent/DragScrollView")]
        private readonly UIDragScrollView _uiDragScrollView;

        [Specify("BackgroundInner/Map/Panel")]
        private readonly UIScrollView _uiScrollView;

        [Specify("BackgroundInner/TopStrip/WindowLabel")]
        private readonly UILabel _windowLabel;

        public const uint MapRegionsPoolSize = 121;

        private IPoolableFactory<IMapRegionItem> _mapRegionsItemsFactory;

        public RegionsMapWindowView([Resource("Prefabs/View/Game/Windows/RegionsMapWindow",
                                        ScenePath = "UIRoot/Shared")]
                                    TestableGameObject obj, UIRootInheritor.IUIRootInheritor uiRootInheritor,
                                    ILocalizationService localizationService,
                                    IPoolableFactory<IMapRegionItem> mapRegionsItemsFactory)
            : base(obj, localizationService)
        {
            _background.SetAnchor(uiRootInheritor.Transform);

            _mapRegionsItemsFactory = mapRegionsItemsFactory;
            // The pool is sized once, here, before Initialize creates any item.
            _mapRegionsItemsFactory.Resize(MapRegionsPoolSize);

            _backButton.Clicked += BackButtonOnClicked;
            _closeButton.Clicked += CloseButtonOnClicked;
            _homeButton.Clicked += HomeButtonOnClicked;
        }

        public event Action<pMapRegion> ClosedRegionClicked;
        public event Action HomeButtonClicked;
        public event Action<pMapRegion> TeleportToRegionClicked;

        public void Initialize(List<pMapRegion> pMapRegions, bool showHomeButton)
        {
            // Returning every item first lets Initialize run again without adding new items on top
            // of the old ones.
            _mapRegionsItemsFactory.PutAll();
            
            // Descending z, then ascending x, is the order in which the grid fills its cells, one
            // row after another.
            pMapRegions = pMapRegions.OrderByDescending(region => region.center.z)
                                     .ThenBy(region => region.center.x)
                                     .ToList();

            _homeButton.Enabled = showHomeButton;

            // The middle entry of the sorted list is flagged as selected: with 9 regions that is
            // index 4, and with 10 regions index 5.
            int currentPlayerRegionIndex = pMapRegions.Count / 2;

            for (int i = 0; i < pMapRegions.Count; i++)
            {
                bool selectedRegionFound = (i == currentPlayerRegionIndex);

                IMapRegionItem mapRegionItem = _mapRegionsItemsFactory.Create();
                // Each item gets a numbered name, the region's player count as its text, the
                // region itself, and the drag scroll view's scroll view.
                mapRegionItem.Initialize(new UnityTransform(_grid.transform.gameObject),
                                         "Region" + i, pMapRegions[i].players_count.ToString(),
                                         pMapRegions[i], _uiDragScrollView.scrollView, selectedRegionFound);
                // A positive template id sends clicks to teleporting. An id of zero or less counts
                // as closed and raises ClosedRegionClicked instead.
                if (pMapRegions[i].template_id > 0)
                {
                    mapRegionItem.Clicked += MapRegionItemOnClicked;
                }
                else
                {
                    mapRegionItem.Clicked += ClosedMapRegionItemOnClicked;
                }
            }

            // The number of cells per row is MathU.Sqrt of the region count, truncated by the
            // cast.
            _grid.maxPerLine = (int) MathU.Sqrt(pMapRegions.Count);
            _grid.Reposition();
            _uiScrollView.ResetPosition();

            // This runs last, so the panel's world position is zero after the layout and the
            // scroll reset.
            _uiDragScrollView.scrollView.panel.transform.position = Vector3.zero;
        }

        public override IList<IReleasable> Release()
        {
            IList<IReleasable> releasables = base.Release();
            // The factory goes to the caller for release, and the field is cleared so this view
            // stops using it.
            releasables.Add(_mapRegionsItemsFactory);
            _mapRegionsItemsFactory = null;
            return releasables;
        }

        private void BackButtonOnClicked()
        {
            OnEscapePressed();
        }

        private void CloseButtonOnClicked()
        {
            OnEscapePressed();
        }

        private void ClosedMapRegionItemOnClicked(pMapRegion mapRegion)
        {
            ClosedRegionClicked?.Invoke(mapRegion);
        }

        private void HomeButtonOnClicked()
        {
            OnHomeButtonClicked();
        }

        private void MapRegionItemOnClicked(pMapRegion mapRegion)
        {
            SLogger.Log(SLogger.LogComponents.Teleport,
                        () => "Teleport to map region: " + mapRegion.center.ConvertToString());

            // The event fires before Close, so subscribers get the choice while the window is
            // still open.
            OnTeleportToRegionClicked(mapRegion);
            Close();
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            // Only the background is offset, whatever the direction.
            return new List<OriginalAnchor> {new OriginalAnchor(_background, true)};
        }

        protected virtual void OnHomeButtonClicked()
        {
            HomeButtonClicked?.Invoke();
        }

        protected virtual void OnTeleportToRegionClicked(pMapRegion mapRegion)
        {
            if (TeleportToRegionClicked != null)
            {
                TeleportToRegionClicked(mapRegion);
            }
        }

        protected override void UpdateLocalization()
        {
            _windowLabel.text = LangResources.Common.Realms;
        }
    }
}
