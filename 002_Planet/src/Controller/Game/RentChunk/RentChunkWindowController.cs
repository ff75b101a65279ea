/*
 * Drives the chunk-rent window: it relays the view's clicks, works out how many rent days the
 * player's coins cover, and opens slider, message and dialog windows in turn. A rent goes from the
 * Rent button to the day slider, then a funds check, and ends by raising RentChunksClicked; the
 * owner later calls ProcessRentChunkSucceededEvent, which can lead to a teleport. The owner learns
 * the result through the single-subscriber Closed event, carrying the action type and a position
 * with the coordinate offset removed. Shared state covers the days chosen, the player's chunk
 * position and the chunk kept for teleporting after a rent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Game.RentChunk;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Model.RentChunk;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.RentChunk;
using Planet.Service.Store;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.RentChunkView;
using Zenjector.Interface;

namespace Planet.Controller.Game.RentChunk
{
    public class RentChunkWindowController : InteractableViewController, IRentChunkWindowController
    {
        private readonly IAccount _account;
        private readonly IOptions _options;
        private readonly IRentChunkService _rentChunkService;
        private readonly IStoreService _storeService;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;

        private readonly IRentChunkWindowView _view;

        private readonly IWindowsService _windowsService;

        /// <summary>
        /// First selected chunk of the last confirmed rent; the success dialog uses its position as
        /// the teleport target.
        /// </summary>
        private IChunk _chunkToTeleportAfterSuccessfulRent;
        /// <summary>
        /// Backing delegate for Closed; the custom accessor keeps it to at most one subscriber.
        /// </summary>
        private Action<RentChunkWindowActionType, Vector2i> _closed;

        /// <summary>
        /// Saved by Show so a teleport request can be compared against the chunk the player already
        /// stands in.
        /// </summary>
        private Vector2i _currentPlayerChunkPosition;
        /// <summary>
        /// Days picked on the slider; the insufficient-funds check multiplies the daily price by
        /// this value.
        /// </summary>
        private int _daysRent;
        private bool _wentToStore;

        private readonly IProcessActionService _processActionService;

        public RentChunkWindowController(IRentChunkWindowView view, IViewStack viewStack, IOptions options,
            IWindowsService windowsService, IThreadController threadController, IAccount account,
            Shared.AdsTools.IAdsToolsController adsToolsController, IStoreService storeService, IToolsService toolsService,
            IRentChunkService rentChunkService, IProcessActionService processActionService) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            // View events are wired once here and never unhooked in this class; Release hands the
            // view to the caller for release instead.
            _view.RentButtonClicked += ViewOnRentButtonClicked;
            _view.ChunkListButtonClicked += ViewOnChunkListButtonClicked;
            _view.UnavailableChunkClicked += ViewOnUnavailableChunkClicked;
            _view.TeleportToChunk += ViewOnTeleportToChunk;
            _options = options;
            _windowsService = windowsService;
            _threadController = threadController;
            _account = account;
            // Coin changes refresh the price legend and may rebuild an open slider; Release
            // removes this subscription.
            _account.Updated += AccountOnUpdated;
            _storeService = storeService;
            _toolsService = toolsService;
            _rentChunkService = rentChunkService;
            _processActionService = processActionService;
        }

        public event Action ChunkListButtonClicked;
        public event Action<RentChunkWindowActionType, Vector2i> Closed
        {
            add
            {
                // Adding a handler drops all earlier ones, so only the newest subscriber hears
                // Closed.
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }
        public event Action<long> GotoStoreSelected;
        public event Action<int, List<Vector2i>> RentChunksClicked;

        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);

            // On coming back from the store, a successful purchase reopens the slider; otherwise
            // the funds message shows again.
            if (_wentToStore)
            {
                _wentToStore = false;

                if (_storeService.LastPurchaseSucceeded)
                {
                    ShowSlider();
                }
                else
                {
                    ShowInsufficientFundsMessage();
                }
            }
        }

        public override IList<IReleasable> Release()
        {
            // Unhook the account and clear all outgoing events so the released controller holds no
            // subscribers.
            _account.Updated -= AccountOnUpdated;

            RentChunksClicked = null;
            ChunkListButtonClicked = null;
            GotoStoreSelected = null;
            _closed = null;

            var result = base.Release();
            // The view is returned with the base releasables so the caller releases it together
            // with the controller.
            result.Add(_view);

            return result;
        }

        public void ProcessRentChunkSucceededEvent()
        {
            // The legend is refreshed even when the window is hidden, because coins were spent.
            UpdateRentPriceLegend();

            if (_view.IsShown)
            {
                // A rent just succeeded, so there is now at least one rented chunk to list.
                _view.SetChunksListButtonActive(true);

                if (_chunkToTeleportAfterSuccessfulRent != null)
                {
                    // Subscribe before showing so the dialog's result cannot be missed; the
                    // handler unsubscribes itself.
                    _windowsService.DialogWindowController.Closed += SuccessfullChunkRentDialogOnClosed;
                    _windowsService.DialogWindowController.ShowSuccessfulChunkRentDialog();
                }
            }
        }

        public void RefreshChunkRentability(IChunk chunk)
        {
            // Routed through the main-thread queue, since the caller may be on another thread and
            // the view must be touched there.
            _threadController.AddTaskToMainThread(() => { _view.SetChunkRentable(chunk); }, false, TaskType.Default);
        }

        public void Show(Vector2i centralMapChunkPosition, Vector2i playerChunkPosition, float playerRotation, bool restoreSelectedChunks)
        {
            SLogger.Log(SLogger.LogComponents.Map, () => "RentChunkWindowController - Show centralMapChunkPosition: " + centralMapChunkPosition);

            // Needed later by the teleport dialog handler to detect a teleport to the current
            // chunk.
            _currentPlayerChunkPosition = playerChunkPosition;

            ShowView();
            // ShowView comes first so the view is active before Init gets the look radius and the
            // server limit on chunks per rent.
            _view.Init(centralMapChunkPosition, _options.ChunkletLookRadius, playerChunkPosition, playerRotation, restoreSelectedChunks, _toolsService.SetupProtocolSettings.MaxChunksPerRentAction);
            _view.UpdateRentPriceLegend(_account.Coins, false);
            // The chunk list button is enabled only when the player already rents at least one
            // chunk.
            _view.SetChunksListButtonActive(_rentChunkService.Model.RentedChunks.Count > 0);
        }

        public void Show(Vector2i centralMapChunkPosition, Vector2i playerChunkPosition, float playerRotation,
            List<IChunk> selectedChunks)
        {
            // Selected chunks are set before Show so Init, called with restoreSelectedChunks true,
            // keeps them; the slider then opens on that selection.
            _view.SelectedChunks = selectedChunks;
            Show(centralMapChunkPosition, playerChunkPosition, playerRotation, true);
            ShowSlider();
        }

        public void ShowSlider(List<IChunk> selectedChunks)
        {
            // One-shot subscription: SliderWindowControllerOnClosed removes itself when it runs.
            _windowsService.SliderWindowController.Closed += SliderWindowControllerOnClosed;

            // Total price for one day over all selected chunks; it is the slider's per-step price.
            var price = selectedChunks.Sum(x => x.DailyRentPrice);

            var days = _toolsService.SetupProtocolSettings.MaxChunkRentDays;

            // If the maximum days cost more than the balance, the start value shrinks in
            // proportion. Example: 10 coins a day, 30 max days, 125 coins gives 300 > 125, so days
            // = floor(30 * 125 / 300) = floor(12.5) = 12. A zero price never shrinks it.
            if (price * days > _account.Coins)
            {
                days = (int)Math.Floor(days * (1f * _account.Coins / (price * days)));
            }

            // The slider range is always 1 to the server maximum; underground builds always start
            // at 1.
            _windowsService.SliderWindowController
                .Show(1, _toolsService.SetupProtocolSettings.MaxChunkRentDays, Constants.IsUndergroundBuild ? 1 : days, price);
        }

        public void UpdateRentPriceLegend()
        {
            // Counts as user activity before the legend is redrawn.
            _processActionService.UserActivity();
            _view.UpdateRentPriceLegend(_account.Coins, true);
        }

        public override void Close(bool forcibly = false)
        {
            // Other open windows (slider, messages, dialogs) are hidden before this one closes.
            _windowsService.HideOpenedWindows();
            base.Close(forcibly);
            // A forced close raises no Closed event; a normal close reports Close with a zero
            // position.
            if (!forcibly) OnClosed(RentChunkWindowActionType.Close, Vector2i.Zero);
        }

        private void AccountOnUpdated()
        {
            SLogger.Log(SLogger.LogComponents.GUI, () => "RentCHunk - on account updated. coins: " + _account.Coins);

            _view.UpdateRentPriceLegend(_account.Coins, false);

            // A coin change alters how many days are affordable, so this window's open slider is
            // rebuilt with the new balance.
            if (_view.IsShown && _windowsService.SliderWindowController.IsShown)
            {
                ShowSlider();
            }
        }

        private void MessageWindowControllerOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= MessageWindowControllerOnClosed;

            ShowSlider();
        }

        private void SliderWindowControllerOnClosed(WindowButtonType windowButtonType, int enteredValue)
        {
            // Unsubscribe first so a later slider use by other code does not call back here.
            _windowsService.SliderWindowController.Closed -= SliderWindowControllerOnClosed;

            if (windowButtonType != WindowButtonType.Positive)
            {
                return;
            }

            // Stored so ShowInsufficientFundsMessage prices the selection for this many days.
            _daysRent = enteredValue;

            // When the funds are too low, the store or an error message takes over and no rent
            // request is raised.
            if (ShowInsufficientFundsMessage())
            {
                return;
            }

            // Kept so that after a successful rent the player can be teleported to the first
            // selected chunk.
            _chunkToTeleportAfterSuccessfulRent = _view.SelectedChunks.FirstOrDefault();

            OnRentChunksClicked(_daysRent, _view.SelectedChunks.Select(x => x.Position).ToList());
        }

        private void SuccessfullChunkRentDialogOnClosed(WindowButtonType windowButtonType)
        {
            _windowsService.DialogWindowController.Closed -= SuccessfullChunkRentDialogOnClosed;

            if (windowButtonType != WindowButtonType.Positive)
            {
                return;
            }

            // Calls the base Close directly: windows are not hidden and no Close action is raised,
            // only the teleport one.
            base.Close(false);
            OnClosed(RentChunkWindowActionType.TeleportToChunk, _toolsService.CoordinatesOffsetService.RemoveOffset(_chunkToTeleportAfterSuccessfulRent.Position));
        }

        private void ViewOnChunkListButtonClicked()
        {
            _processActionService.UserActivity();
            OnChunkListButtonClicked();
        }

        private void ViewOnRentButtonClicked()
        {
            _processActionService.UserActivity();

            // An empty selection shows a prompt instead of opening the slider.
            if (_view.SelectedChunks.Count == 0)
            {
                _windowsService.MessageWindowController.ShowSelectRentChunksMessage();
                return;
            }

            ShowSlider();
        }

        private void ViewOnTeleportToChunk(Vector2i chunkPosition)
        {
            SLogger.Log(SLogger.LogComponents.GUI, () => "Minimap TeleportToChunk clicked: " + chunkPosition);

            var chunkPositionWithoutOffset = _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition);

            var rentedChunk = _rentChunkService.GetRentedChunk(chunkPositionWithoutOffset);

            // The dialog title is the rented chunk's title if there is one, else "X:Z" of the
            // position with the offset removed.
            _windowsService.DialogWindowController.ShowTeleportToChunkDialog(chunkPositionWithoutOffset,
                rentedChunk == null ? $"{chunkPositionWithoutOffset.X}:{chunkPositionWithoutOffset.Z}" : rentedChunk.Title);

            _windowsService.DialogWindowController.Closed += buttonType =>
            {
                if (buttonType != WindowButtonType.Positive)
                {
                    return;
                }

                // Teleporting to the chunk the player is in just closes the window, which reports
                // Close rather than TeleportToChunk.
                if (_toolsService.CoordinatesOffsetService.RemoveOffset(_currentPlayerChunkPosition) == chunkPositionWithoutOffset)
                {
                    Close();
                    return;
                }

                // The base Close avoids this class's Close, so only the TeleportToChunk action
                // reaches Closed.
                base.Close(false);
                OnClosed(RentChunkWindowActionType.TeleportToChunk, chunkPositionWithoutOffset);
            };
        }

        private void ViewOnUnavailableChunkClicked(ChunkRentStatus chunkRentStatus)
        {
            _processActionService.UserActivity();
            // Statuses without a case show no message.
            switch (chunkRentStatus)
            {
                case ChunkRentStatus.SpawnZone:
                    _windowsService.MessageWindowController.ShowSpawnZoneRentRestrictionError();
                    break;
                case ChunkRentStatus.RentedByOtherPlayer:
                    _windowsService.MessageWindowController.ShowPrivateChunkRestrictionError();
                    break;
                case ChunkRentStatus.NonRentable:
                    _windowsService.MessageWindowController.ShowNonRentableRestrictionError();
                    break;
            }

            // The legend is redrawn whatever the status was.
            _view.UpdateRentPriceLegend(_account.Coins, false);
        }

        protected void OnClosed(RentChunkWindowActionType type, Vector2i position)
        {
            _closed?.Invoke(type, position);
        }

        private void OnChunkListButtonClicked()
        {
            ChunkListButtonClicked?.Invoke();
        }

        private void OnGotoStoreSelected(long price)
        {
            GotoStoreSelected?.Invoke(price);
        }

        private void OnRentChunksClicked(int days, List<Vector2i> chunks)
        {
            RentChunksClicked?.Invoke(days, chunks);
        }

        private bool ShowInsufficientFundsMessage()
        {
            // Price of the whole selection for _daysRent days.
            var price = _view.SelectedChunks.Sum(x => x.DailyRentPrice) * _daysRent;

            if (price > _account.Coins)
            {
                // With the store on and ready, the owner is asked to open the store with the
                // needed amount.
                if (PlatformDependentConstants.StoreEnabled && _storeService.CoinsStoreIsReady)
                {
                    OnGotoStoreSelected(price);
                }
                else
                {
                    if (_storeService.CoinsStoreIsReady)
                    {
                        _windowsService.MessageWindowController.ShowInsufficientFundsMessage();
                    }
                    else
                    {
                        _windowsService.MessageWindowController.ShowStoreError();
                    }
                    // Once the message is closed the slider opens again, so the player can choose
                    // fewer days.
                    _windowsService.MessageWindowController.Closed += MessageWindowControllerOnClosed;
                }

                // True means a store or message flow started and the caller must stop.
                return true;
            }

            return false;
        }

        private void ShowSlider()
        {
            // Uses the chunks currently selected in the view.
            ShowSlider(_view.SelectedChunks);
        }
    }
}
