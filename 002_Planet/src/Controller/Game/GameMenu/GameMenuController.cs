/*
 * Controls the in-game menu by forwarding configuration calls to the menu view and turning each
 * button press or Escape into one Closed event that carries the chosen button. A button press
 * closes the menu first and then raises Closed. Escape lets the base class handle the key and then
 * reports Back.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Game.GameMenu;
using Zenjector.Interface;

namespace Planet.Controller.Game.GameMenu
{
    public class GameMenuController : OffsettableViewController, IGameMenuController
    {
        #region Events
        public event Action<GameMenuButtonType> Closed;
        #endregion

        #region Data
        private IGameMenuView _view;
        #endregion

        public GameMenuController(IGameMenuView view, IViewStack viewStack, IAdsToolsController adsToolsController) :
            base(viewStack, adsToolsController, view)
        {
            _view = view;
            _view.ButtonClicked += ViewOnButtonClicked;
            ShowsCloseAdsButton = false;
        }
        
        public void DisableAchievementsButton()
        {
            _view.DisableAchievementsButton();
        }

        public void DisableChunkRent()
        {
            _view.DisableChunkRent();
        }

        public void SetGameType(GameType gameType)
        {
            _view.SetGameType(gameType);
        }

        public void SetParameters(bool showChunkListButton, bool supportMap)
        {
            _view.SetParameters(showChunkListButton, supportMap);
        }

        /// <summary>
        /// Adds the view to the base release list and drops the reference, so any later call that
        /// reaches _view fails on null.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            var list = base.Release();
            list.Add(_view);
            _view = null;
            return list;
        }
        
        private void ViewOnButtonClicked(GameMenuButtonType buttonType)
        {
            // The menu is closed before Closed is raised, so handlers run with the menu already
            // shut.
            Close();
            OnClosed(buttonType);
        }

        protected virtual void OnClosed(GameMenuButtonType buttonType)
        {
            // Invoking a local copy means a handler that unsubscribes during the call cannot null
            // the delegate between the check and the call.
            Action<GameMenuButtonType> handler = Closed;
            handler?.Invoke(buttonType);
        }
        
        protected override void OnEscapePressed()
        {
            base.OnEscapePressed();
            OnClosed(GameMenuButtonType.Back);
        }
    }
}
