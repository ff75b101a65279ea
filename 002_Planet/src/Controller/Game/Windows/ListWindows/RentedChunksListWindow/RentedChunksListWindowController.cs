/*
 * Controls the rented chunks list window, which lists rented chunks relative to a reference point.
 * It turns each user action into one Closed callback carrying an action type, chunk positions,
 * rent days, a price and a title. Confirmations go through the windows service's shared dialog,
 * input, message and slider controllers, whose handlers unsubscribe after one close. Renewal and
 * rent-all store the action, position and daily price before the slider opens, and the slider
 * handler reads them back. The view model follows the rent service's Updated event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Model.RentChunk;
using Planet.Model.View;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.Service.ModalWindowsService;
using Planet.Service.RentChunk;
using Planet.Service.Store;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.Game.Windows.RentedChunksListWindow;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.ListWindows.RentedChunksListWindow
{
    public class RentedChunksListWindowController : OffsettableViewController, IRentedChunksListWindowController
    {
        private readonly IAccount _account;
        private readonly IRentChunkService _rentChunkService;
        private readonly IStoreService _storeService;
        private readonly IToolsService _toolsService;

        private readonly IRentedChunksListWindowView _view;
        private readonly IRentedChunksListWindowViewModel _viewModel;

        /// <summary>
        /// Backing delegate for Closed, holding at most the latest subscriber.
        /// </summary>
        private Action<RentedChunksListWindowActionType, List<Vector2i>, int, long, string> _closed;

        /// <summary>
        /// The action reported when the slider confirms and the account has enough coins. It is set
        /// to RenewChunkRent or RentAllClicked before ShowSlider.
        /// </summary>
        private RentedChunksListWindowActionType _eventToBeFired;

        /// <summary>
        /// The chunk picked for renewal, which the slider handler reports.
        /// </summary>
        private Vector2i _position;
        /// <summary>
        /// Kept apart from _position, so a title edit and a renewal do not overwrite each other's
        /// target.
        /// </summary>
        private Vector2i _changeTitlePosition;
        private List<Vector2i> _positionsToRemove;
        /// <summary>
        /// Saved so that ShowView, which has no position argument, can reopen the window at the
        /// last reference point.
        /// </summary>
        private Vector2i _referencePoint;
        /// <summary>
        /// The daily price of the current selection: one chunk's DailyRentPrice for a renewal, or
        /// the view model's total for rent-all. The slider handler multiplies it by the chosen
        /// days.
        /// </summary>
        private long _totalPriceOfSelectedChunks;
        private readonly IWindowsService _windowsService;

        public RentedChunksListWindowController(
            IRentedChunksListWindowView view,
            [NotNull] IViewModelFactory viewModelFactory,
            IViewStack viewStack,
            IWindowsService windowsService,
            [NotNull] IAccount account,
            Shared.AdsTools.IAdsToolsController adsToolsController,
            [NotNull] IStoreService storeService,
            [NotNull] IToolsService toolsService,
            [NotNull] IRentChunkService rentChunkService) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _rentChunkService = rentChunkService;
            _viewModel = viewModelFactory.CreateRentedChunksListWindowViewModel(_rentChunkService.Model.RentedChunks);
            _windowsService = windowsService;
            _account = account;
            _storeService = storeService;
            _toolsService = toolsService;

            _rentChunkService.Updated += RentChunkServiceOnUpdated;

            _view.ActionButtonClicked += ViewOnRentAllClicked;
            _view.ChangeTitleClicked += ViewOnChangeTitleClicked;
            _view.RenewRentClicked += ViewOnRenewRentClicked;
            _view.RemoveRentClicked += ViewOnRemoveRentClicked;
            _view.RentChunkButtonClicked += ViewOnRentChunkButtonClicked;
            _view.ItemClicked += ViewOnItemClicked;
        }

        public event Action<RentedChunksListWindowActionType, List<Vector2i>, int, long, string> Closed
        {
            add
            {
                // Adding a handler drops any earlier one, so only the latest subscriber receives
                // results.
                _closed = null;
                _closed += value;
            }
            remove => _closed -= value;
        }

        public override void Hide()
        {
            // The service's other opened windows are hidden before this one.
            _windowsService.HideOpenedWindows();
            base.Hide();
        }

        /// <summary>
        /// Routes base show requests through Show, so the view model is always re-anchored. The
        /// nonStackable argument is ignored.
        /// </summary>
        public override void ShowView(bool nonStackable) => Show(_referencePoint);

        public override IList<IReleasable> Release()
        {
            _rentChunkService.Updated -= RentChunkServiceOnUpdated;
            _closed = null;

            var toRelease = base.Release();
            toRelease.Add(_view);

            return toRelease;
        }

        public void Show(Vector2i referencePoint)
        {
            _referencePoint = referencePoint;
            _viewModel.SetReferencePoint(referencePoint);

            // The base ShowView is called explicitly, because this class's override would call
            // back into Show.
            base.ShowView(false);
            _view.Initialize(_viewModel, true);
            _view.ResetPosition();
        }

        public override void Close(bool forcibly = false)
        { 
            // A forced close reports nothing. A normal close reports Close with no positions.
            base.Close(forcibly);

            if (!forcibly)
                OnClosed(RentedChunksListWindowActionType.Close);
        }

        private void InputWindowControllerOnClosed(WindowButtonType windowButtonType, string title)
        {
            _windowsService.InputWindowController.Closed -= InputWindowControllerOnClosed;

            // Only Positive reports the new title, for the position saved when the edit began.
            if (windowButtonType == WindowButtonType.Positive)
                OnClosed(RentedChunksListWindowActionType.SetChunkTitle, _changeTitlePosition,title:title);
        }

        private void MessageWindowControllerOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= MessageWindowControllerOnClosed;
            // After the insufficient-funds message closes, the slider reopens with the same stored
            // price and action.
            ShowSlider();
        }

        private void RemoveExpiredChunksDialogOnClosed(WindowButtonType windowButtonType)
        {
            // The dialog handler unsubscribes when it runs. It reports the positions captured
            // when the removal was requested.
            _windowsService.DialogWindowController.Closed -= RemoveExpiredChunksDialogOnClosed;

            if (windowButtonType == WindowButtonType.Positive)
                OnClosed(RentedChunksListWindowActionType.RemoveChunkRent, _positionsToRemove);
        }

        private void RentChunkServiceOnUpdated()
        {
            // The item list is rebuilt even while the window is hidden. Only a shown view is
            // refreshed.
            _viewModel.UpdateItemList();

            if (_view.IsShown)
                _view.Refresh();
        }

        private void SliderWindowControllerOnClosed(WindowButtonType windowButtonType, int daysAmount)
        {
            _windowsService.SliderWindowController.Closed -= SliderWindowControllerOnClosed;

            // Cancelling reports nothing. For example, a daily price of 20 for 5 days gives 100.
            // With 80 coins this goes to the store or to the funds message, and with 100 or more
            // it reports the stored action.
            if (windowButtonType != WindowButtonType.Positive)
                return;

            var price = _totalPriceOfSelectedChunks * daysAmount;

            if (price > _account.Coins)
            {
                // The store path reports GoToStore with every expired chunk in the list, meaning
                // TimeLeft at or below zero, together with the days and the total price.
                if (PlatformDependentConstants.StoreEnabled && _storeService.CoinsStoreIsReady)
                {
                    var expiredChunkPos = new List<Vector2i>();
                    for (var i = 0; i < _viewModel.Items.Count; i++)
                    {
                        // Each item's Second value is cast to IRentedChunk.
                        var rentedChunk = (IRentedChunk)_viewModel.Items[i].Second;
                        if (rentedChunk.TimeLeft.Ticks <= 0)
                            expiredChunkPos.Add(rentedChunk.Position);
                    }

                    OnClosed(RentedChunksListWindowActionType.GoToStore, expiredChunkPos, daysAmount, price);
                }
                else
                {
                    _windowsService.MessageWindowController.ShowInsufficientFundsMessage();
                    // This subscription reopens the slider when the message closes.
                    _windowsService.MessageWindowController.Closed += MessageWindowControllerOnClosed;
                }
            }
            else
            {
                OnClosed(_eventToBeFired, _position, daysAmount);
            }
        }

        private void ViewOnChangeTitleClicked(IRentedChunk rentedChunk, bool canBeUsed)
        {
            if (canBeUsed)
            {
                // A false canBeUsed shows a message instead of the input box.
                _changeTitlePosition = rentedChunk.Position;

                // The title is read from the service's model rather than from the clicked item. If
                // the position is missing, an error is logged and no dialog opens.
                var rentedChunkFromModel =
                    _rentChunkService.Model.RentedChunks.FirstOrDefault(i => i.Position == rentedChunk.Position);

                if (rentedChunkFromModel == null)
                {
                    SLogger.LogError(SLogger.LogComponents.GUI, $"There is no rented chunk in RentedChunkListWindow with such coordinates: {rentedChunk.Position}. This shouldn't happen ©", false);

                    return;
                }

                // The model's current title is passed to the input dialog.
                _windowsService.InputWindowController.ShowChunkTitleInputDialog(rentedChunkFromModel.Title);
                _windowsService.InputWindowController.Closed += InputWindowControllerOnClosed;
            }
            else
            {
                _windowsService.MessageWindowController.ShowCantChangeTitleExpiredChunk();
            }

        }

        private void ViewOnItemClicked(IRentedChunk rentedChunk)
        {
            SLogger.Log(SLogger.LogComponents.GUI, () => "Item clicked: " + rentedChunk.Position);

            _windowsService.DialogWindowController.ShowTeleportToChunkDialog(rentedChunk.Position, rentedChunk.Title);
            // This handler unsubscribes itself, so it does not stay attached to the shared dialog
            // controller after this dialog closes.
            Action<WindowButtonType> teleportDialogOnClosed = null;
            // The lambda captures rentedChunk. It is declared first and assigned afterwards so
            // that it can refer to itself when unsubscribing.
            teleportDialogOnClosed = buttonType =>
            {
                _windowsService.DialogWindowController.Closed -= teleportDialogOnClosed;

                if (buttonType == WindowButtonType.Positive)
                {
                    // Closing through the base skips this class's Close report, so only
                    // TeleportToChunk is reported.
                    base.Close(false);
                    // The analytics event carries the player id and the chunk position as strings.
                    var parametrs = new Dictionary<string, string>
                    {
                        {"playerId", _account.PlayerId.ToString()},
                        {"position", rentedChunk.Position.ToString()},
                    };

                    AnalyticsWrapper.LogEventWithParameters("TeleportToRentedChunkFromList", parametrs);

                    OnClosed(RentedChunksListWindowActionType.TeleportToChunk, rentedChunk.Position);
                }
            };
            _windowsService.DialogWindowController.Closed += teleportDialogOnClosed;
        }

        private void ViewOnRemoveRentClicked(List<IRentedChunk> rentedChunks, bool canBeUsed)
        {
            if (canBeUsed)
            {
                // A single position gets a dialog naming its X and Z. Any other count, including
                // an empty list, gets the remove-all dialog. Both report through the same handler.
                _positionsToRemove = rentedChunks.Select(x => x.Position).ToList();

                SLogger.Log(SLogger.LogComponents.GUI, () => "Remove for: " + _positionsToRemove);

                if (_positionsToRemove.Count == 1)
                {
                    _windowsService.DialogWindowController.Closed += RemoveExpiredChunksDialogOnClosed;
                    _windowsService.DialogWindowController.ShowRemoveExpiredChunksDialog(_positionsToRemove[0].X,
                        _positionsToRemove[0].Z);
                }
                else
                {
                    _windowsService.DialogWindowController.Closed += RemoveExpiredChunksDialogOnClosed;
                    _windowsService.DialogWindowController.ShowRemoveAllExpiredChunksDialog();
                }
            }
            else
                _windowsService.MessageWindowController.ShowCantRemoveNonExpiredChunkMessage();
        }

        private void ViewOnRenewRentClicked(IRentedChunk rentedChunk)
        {
            // Stores the target, the action and one chunk's daily price before opening the slider.
            _position = rentedChunk.Position;
            _eventToBeFired = RentedChunksListWindowActionType.RenewChunkRent;

            SLogger.Log(SLogger.LogComponents.GUI, () => "RenewRent for: " + rentedChunk.Position);

            _totalPriceOfSelectedChunks = rentedChunk.DailyRentPrice;
            ShowSlider();
        }

        private void ViewOnRentAllClicked()
        {
            // Rent-all uses the view model's total daily price and sets no position.
            _eventToBeFired = RentedChunksListWindowActionType.RentAllClicked;
            _totalPriceOfSelectedChunks = _viewModel.TotalDailyRentPrice;
            ShowSlider();
        }

        /// <summary>
        /// Reported immediately, with no positions, days, price or title.
        /// </summary>
        private void ViewOnRentChunkButtonClicked() => OnClosed(RentedChunksListWindowActionType.RentChunkClicked);

        /// <summary>
        /// All reports end here. The defaults are null positions, 0 days, a price of 0 and a null
        /// title.
        /// </summary>
        private void OnClosed(RentedChunksListWindowActionType rentedChunksListWindowActionType,
            List<Vector2i> chunkPositions = null, int rentDays = 0, long price = 0, string title = null) => _closed?.Invoke(rentedChunksListWindowActionType, chunkPositions, rentDays, price, title);

        /// <summary>
        /// Wraps the single position in a new list.
        /// </summary>
        private void OnClosed(RentedChunksListWindowActionType rentedChunksListWindowActionType, Vector2i chunkPosition, int rentDays = 0, long price = 0, string title = null) => OnClosed(rentedChunksListWindowActionType, new List<Vector2i> { chunkPosition }, rentDays, price, title);

        private void ShowSlider()
        {
            // Subscribes before showing. The handler unsubscribes when the slider closes.
            _windowsService.SliderWindowController.Closed += SliderWindowControllerOnClosed;

            var chunkRentPrice = _totalPriceOfSelectedChunks;
            var maxNumberOfDays = _toolsService.SetupProtocolSettings.MaxChunkRentDays;

            // For example, a price of 30, a maximum of 10 days and 150 coins give 300 > 150, so
            // the maximum becomes floor(10 * 150 / 300) = 5.
            if (chunkRentPrice * maxNumberOfDays > _account.Coins)
                maxNumberOfDays = UnityEngine.MathU.FloorToInt(maxNumberOfDays * (1f * _account.Coins / (chunkRentPrice * maxNumberOfDays)));

            // The slider range stays from 1 to the full MaxChunkRentDays. The reduced day count is
            // passed as the third argument only when IsUndergroundBuild is false, and 1 is passed
            // otherwise.
            _windowsService.SliderWindowController.Show(1, _toolsService.SetupProtocolSettings.MaxChunkRentDays, Planet.Enums.Constants.IsUndergroundBuild ? 1 : maxNumberOfDays, _totalPriceOfSelectedChunks);
        }
    }
}
