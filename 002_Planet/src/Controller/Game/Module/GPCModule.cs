/*
 * Default per-mode behavior for a game session. It holds the services a mode needs, answers
 * questions about leaving a game and about finger intersection, and leaves most process hooks
 * empty so subclasses override only the ones they need. SetGameType must be called before
 * CheckIntersectionBetweenBlockAndEnemies runs; until then GameType logs an error and falls back
 * to Creative. Release returns a fresh list that subclasses extend with their own releasables.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Controller.Shared.Spinner;
using Planet.Enums.View;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using UnityEngine;
using Zenjector.Interface;
using Enums_GameType = Planet.Enums.GameType;

namespace Planet.Controller.Game.Module
{
    public class GPCModule : IGPCModule, IReleasable
    {
        #region PropertiesAndFields

        protected ISpinnerController SpinnerController { get; }
        protected IPlayerController PlayerController { get; }
        protected Service.Survival.IEntityInteractionService EntityInteractionService { get; }
        protected IWindowsService WindowsService { get; }
        protected IProcessActionService ProcessActionService { get; }

        /// <summary>
        /// Nullable so that an unset game type can be told apart from any real value; only
        /// SetGameType assigns it.
        /// </summary>
        private Enums_GameType? _gameType;

        private Enums_GameType GameType
        {
            get
            {
                if (_gameType != null)
                {
                    return _gameType.Value;
                }

                // Reading this before SetGameType is logged rather than thrown, and the caller
                // carries on as if the game were Creative.
                Tools.SLogger.LogError("Accessing GPC.GameType before setting it", false);
                return Enums_GameType.Creative;
            }
        }

        #endregion

        public GPCModule(ISpinnerController spinnerController, IPlayerController playerController, Service.Survival.IEntityInteractionService entityInteractionService, IWindowsService windowsService, IProcessActionService processActionService)
        {
            SpinnerController = spinnerController;
            WindowsService = windowsService;
            PlayerController = playerController;
            EntityInteractionService = entityInteractionService;
            ProcessActionService = processActionService;
        }


        #region Methods

        public virtual int DelayBeforeLeavingGameInMilliseconds => 0;

        /// <summary>
        /// Pairs WaitingType.Connecting with 3; an override replaces the whole pair.
        /// </summary>
        public virtual Tools.Couple<Enums.WaitingType, int> LeaveGameWaitingType => new Tools.Couple<Enums.WaitingType, int>(Enums.WaitingType.Connecting, 3);

        public virtual bool CheckIntersectionBetweenBlockAndEnemies(Vector2 fingerPosition)
        {
            // Outside Creative this returns false without asking the service, because &&
            // short-circuits.
            return GameType == Enums_GameType.Creative && EntityInteractionService.CheckIntersectionBetweenBlockAndEnemies(fingerPosition);
        }

        public virtual void ProcessConnectionRequiredViewClosed()
        {
        }

        public virtual void ProcessConnectionRequiredViewShown()
        {
        }

        public virtual void ProcessDigStart()
        {
        }

        public virtual void ProcessHUDStateChange(bool state)
        {
        }

        public virtual void ProcessLeaveGame()
        {
        }

        public virtual void ProcessOptionsWindowClosed(OptionsItemType optionsItemType)
        {
        }

        public void SetGameType(Enums_GameType gameType)
        {
            _gameType = gameType;
        }

        public virtual void ShowRespawnDialog(string text)
        {
            WindowsService.DialogWindowController.ShowRespawnDialog(text);
        }

        public virtual IList<IReleasable> Release()
        {
            // A new list on each call, so an override can Add to it without affecting other
            // callers.
            return new List<IReleasable>();
        }

        #endregion
    }
}
