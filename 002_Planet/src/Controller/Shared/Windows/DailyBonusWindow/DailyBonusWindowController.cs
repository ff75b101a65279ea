/*
 * Shows the daily bonus window from a list of shop items that can arrive before or after the
 * window opens. If the items are missing, Show starts the spinner and SetShopData fills the view
 * later. If they are present, the item views are rebuilt from the factory. While the window is
 * shown, a per-frame callback pushes the account's bonus time and progress to the view. Clicking
 * an item asks the message window to announce that future bonus. _bonusWasShown makes Show(false)
 * display the window at most once.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.Options;
using Planet.Service.ModalWindowsService;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Shared.Windows.DailyBonus;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.DailyBonusWindow
{
    internal class DailyBonusWindowController : ModalViewController, IDailyBonusWindowController
    {
        private readonly IAccount _account;
        private readonly IPoolableFactory<IDailyBonusItem> _dailyBonusItemsFactory;
        private readonly IDailyBonusWindowView _view;

        private readonly IWindowsService _windowsService;
        /// <summary>
        /// Set by the first Show; after that, Show(false) returns without doing anything.
        /// </summary>
        private bool _bonusWasShown;

        private List<pShopItem> _dailyBonusItems;


        public DailyBonusWindowController(IViewStack viewStack, IModalViewStack modalViewStack, IDailyBonusWindowView view, IAdsToolsController adsToolsController,
            IPoolableFactory<IDailyBonusItem> dailyBonusItemsFactory, IAccount account, IUnityEventService unityEventService, IWindowsService windowsService) :
            base(viewStack, modalViewStack, adsToolsController, view)
        {
            _view = view;
            _dailyBonusItemsFactory = dailyBonusItemsFactory;
            _account = account;
            _windowsService = windowsService;
            
            // Per-frame hook that refreshes the view, but only while the window is shown.
            unityEventService.Update += UnityEventServiceOnUpdate;
        }


        /// <summary>
        /// Items that arrive while the window is open are applied at once; otherwise they are kept
        /// for the next Show.
        /// </summary>
        public void SetShopData(List<pShopItem> bonusItems)
        {
            _dailyBonusItems = bonusItems;
            if (IsShown)
            {
                Initialize(_dailyBonusItems);
            }
        }

        public void Show(bool forceShow = true)
        {
            if (_bonusWasShown && !forceShow)
            {
                return;
            }
            _bonusWasShown = true;
            
            ShowView();

            if (_dailyBonusItems != null)
            {
                Initialize(_dailyBonusItems);
            }
            else
            {
                _view.Spinner.Start();
            }
        }

        /// <summary>
        /// Each call rebuilds every item view, but only when the window is shown and items are
        /// present.
        /// </summary>
        public void Update()
        {
            if (IsShown && _dailyBonusItems != null)
            {
                Initialize(_dailyBonusItems);
            }
        }

        private void ItemOnClicked(int day)
        {
            // Day 5 with progress 2 gives 5 - 2 - 1 = 2, and 1 is passed on below.
            int dayDeficiency = day - _account.RegularBonusProgress - 1;
            // TimeSpan.Hours is only the hours component (0 to 23, negative once BonusTime has
            // passed), not the total hours.
            TimeSpan timeSpan = _account.BonusTime - DateTime.Now;
            _windowsService.FancyMessageWindowController.ShowFutureBonusMessage(dayDeficiency - 1, timeSpan.Hours);
        }

        private void UnityEventServiceOnUpdate()
        {
            if (IsShown)
            {
                // Runs every frame while shown, including before items arrive, when the list
                // passed is null.
                _view.UpdateData(_dailyBonusItems, _account.BonusTime, _account.RegularBonusProgress);
            }
        }

        private void Initialize(List<pShopItem> bonusItems)
        {
            // Stops the spinner that Show starts when no items were loaded yet.
            _view.Spinner.Stop();

            _dailyBonusItemsFactory.PutAll();

            var dailyBonusItems = new List<IDailyBonusItem>();

            for (var index = 0; index < bonusItems.Count; index++)
            {
                var protocolDataShopItem = bonusItems[index];

                var dailyBonusItem = _dailyBonusItemsFactory.Create();
                // Items are numbered from 1, so index 0 becomes day 1.
                dailyBonusItem.Initialize(_view.ItemsTransform, protocolDataShopItem.quantity, index + 1);
                dailyBonusItem.Clicked += ItemOnClicked;

                dailyBonusItems.Add(dailyBonusItem);
            }
            
            _view.Update(dailyBonusItems, _account.BonusTime, _account.RegularBonusProgress);
        }
    }
}
