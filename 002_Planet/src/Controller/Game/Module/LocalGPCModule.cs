/*
 * Single-player variant of the mode hooks. It pauses the shared timer while the HUD is hidden and
 * ties the connection-required view to a process-action session. It refreshes the single-player
 * server when view distance changes and delays the cast hook after a dig starts. The constructor
 * subscribes to the tools service's tick and selects the simple chunk request algorithm. Release
 * removes that subscription and hands the single-player server back to be released.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Controller.Map;
using Planet.Controller.Shared.Spinner;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Singleplayer;
using Planet.Service.Store;
using Planet.Service.Survival;
using Planet.Service.Tools;
using Planet.Tools;
using UnityEngine;
using Zenjector.Interface;

#pragma warning disable 0618

namespace Planet.Controller.Game.Module
{
    internal class LocalGPCModule : GPCModule
    {
        #region PropertiesAndFields

        /// <summary>
        /// Number of counting ticks between a dig start and the hook cast; the same value is also
        /// returned as the leave-game delay.
        /// </summary>
        private const int CastHookDelayTicks = 10;

        private readonly IBlockInteractionController _blockInteractionController;
        private readonly IStoreService _storeService;
        private readonly ISingleplayerServer _singleplayerServer;
        private readonly IToolsService _toolsService;
        /// <summary>
        /// _isTap and _tapTickTimer are set together by ProcessDigStart and consumed by
        /// TimeControllerOnTick.
        /// </summary>
        private bool _isTap;
        private int _tapTickTimer;

        public override Couple<WaitingType, int> LeaveGameWaitingType => new Couple<WaitingType, int>(WaitingType.Saving, 25);

        #endregion

        public LocalGPCModule(ISpinnerController spinnerController, IMapController mapController, IPlayerController playerController, IEntityInteractionService entityInteractionService, IWindowsService windowsService, ISingleplayerServer singleplayerServer, IToolsService toolsService, IBlockInteractionController blockInteractionController, IProcessActionService processActionService, IStoreService storeService)
            : base(spinnerController, playerController, entityInteractionService, windowsService, processActionService)
        {
            _singleplayerServer = singleplayerServer;
            _toolsService = toolsService;
            _blockInteractionController = blockInteractionController;
            _storeService = storeService;

            _toolsService.TimeController.Tick += TimeControllerOnTick;
            mapController.SetRequestChunksAlgorithm(RequestChunksAlgorithm.Simple);
        }

        #region Methods

        /// <summary>
        /// Counts down only while a tap is pending and the player holds a Cast block. Ticks without
        /// a Cast block leave the count untouched rather than cancelling it. Starting from 10, the
        /// tenth counting tick brings the timer to 0, clears the flag and calls TryCastHook once.
        /// </summary>
        private void TimeControllerOnTick()
        {
            if (!_isTap)
            {
                return;
            }

            if (!PlayerController.IsHolding(BlockType.Cast))
            {
                return;
            }

            _tapTickTimer--;
            if (_tapTickTimer > 0)
            {
                return;
            }

            _isTap = false;
            _blockInteractionController.TryCastHook();
        }

        public override bool CheckIntersectionBetweenBlockAndEnemies(Vector2 fingerPosition)
        {
            // Unlike the base, the game type is not checked here, so the service is asked in every
            // game type.
            return EntityInteractionService.CheckIntersectionBetweenBlockAndEnemies(fingerPosition);
        }

        public override void ProcessConnectionRequiredViewShown()
        {
            ProcessActionService.StartSession();
        }

        public override void ProcessConnectionRequiredViewClosed()
        {
            ProcessActionService.CloseSession();
            _storeService.Reset();
            // After the session closes, the device screen is kept from sleeping.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        public override void ProcessDigStart()
        {
            _isTap = true;
            // Another dig start before the count ends restarts it at 10.
            _tapTickTimer = CastHookDelayTicks;
        }

        public override int DelayBeforeLeavingGameInMilliseconds => CastHookDelayTicks;

        public override void ProcessHUDStateChange(bool state)
        {
            // A shown HUD resumes the timer and a hidden HUD pauses it.
            if (state)
            {
                _toolsService.TimeController.SetPaused(false);
            }
            else
            {
                _toolsService.TimeController.SetPaused(true);
            }

            base.ProcessHUDStateChange(state);
        }

        public override void ProcessLeaveGame()
        {
            _singleplayerServer.TakeScreenShot();
        }

        public override void ProcessOptionsWindowClosed(OptionsItemType optionsItemType)
        {
            base.ProcessOptionsWindowClosed(optionsItemType);

            if (optionsItemType == OptionsItemType.ViewDistance)
            {
                // Other options leave the server untouched.
                _singleplayerServer.Refresh();
            }
        }

        public override IList<IReleasable> Release()
        {
            // Unsubscribing first stops further ticks from reaching this module once it is
            // released.
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            var releasable = base.Release();
            // The single-player server is added to the base list so the caller releases it
            // together with the module.
            releasable.Add(_singleplayerServer);

            return releasable;
        }

        public override void ShowRespawnDialog(string text)
        {
            WindowsService.DialogWindowController.ShowSingleplayerRespawnDialog(text);
        }

        #endregion
    }
}

#pragma warning restore 0618
