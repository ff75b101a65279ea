/*
 * Controls the players list window. Its view model is built from the entity pool's enemies and the
 * account's id, name and skin. The controller does not fetch far players itself: it shows a
 * spinner and raises RequestPlayersList, and the owner answers through SetFarPlayers. Every exit
 * reports through Closed with a button type and, when a player was chosen, that player's
 * EnemyInfo.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Options;
using Planet.Model.View;
using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;
using Planet.Service.EntityPool;
using Planet.View;
using Planet.View.Game.Windows.ListWindows.PlayersListWindowView;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.ListWindows.PlayersList
{
    public class PlayersListWindowController: OffsettableViewController, IPlayersListWindowController
    {
        [NotNull] private readonly IAccount _account;
        [NotNull] private readonly IPlayersListWindowView _view;
        [NotNull] private readonly IPlayersListWindowViewModel _viewModel;

        /// <summary>
        /// Set once a far-player request has been raised. It blocks repeated requests from the view
        /// and makes the action button request again instead of only refreshing. Close and the
        /// friends button clear it.
        /// </summary>
        private bool _farPlayersRequested;

        protected virtual GameType Type => GameType.Creative;

        public PlayersListWindowController(
            IViewStack viewStack,
            IAdsToolsController adsToolsController,
            [NotNull] IPlayersListWindowView view, 
            [NotNull] IEntityPoolService entityPoolService, 
            [NotNull] IViewModelFactory viewModelFactory, 
            [NotNull] IAccount account) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _account = account;

            _view.ActionButtonClicked += ViewOnActionButtonClicked;
            _view.ItemClicked += ViewOnItemClicked;
            _view.GoToFriendsClicked += ViewOnGoToFriendsClicked;
            _view.RequestPlayersList += ViewOnRequestPlayersList;

            _account.Updated += AccountOnUpdated;

            // The view model is built only once, here. Later account changes reach it only through
            // AccountOnUpdated.
            _viewModel = viewModelFactory.CreatePlayersListWindowViewModel(entityPoolService.Enemies, _account.PlayerId, _account.PlayerName, _account.Skin);
        }

        public event Action<WindowButtonType, EnemyInfo> Closed;

        public event Action RequestPlayersList;

        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);
            // The view is refreshed on every show, after the base controller has displayed it.
            _view.Refresh();
        }

        public void SetFarPlayers(List<EnemyInfo> enemyList)
        {
            // Replaces the model's list with the received players, initializes the view with false
            // rather than the true that Show uses, and stops the spinner started by
            // RequestFarPlayers.
            _viewModel.UpdateModel(enemyList);
            _view.Initialize(_viewModel, false);
            _view.HideSpinner();
        }

        public void Show()
        {
            ShowView();
            _view.Initialize(_viewModel, true);
        }

        public override IList<IReleasable> Release()
        {
            _account.Updated -= AccountOnUpdated;
            Closed = null;

            var toRelease = base.Release();
            toRelease.Add(_view);
            
            return toRelease;
        }
        
        public override void Close(bool forcibly = false)
        {
            // Resets the request flag and empties the model with null. A forced close stays
            // silent, and a normal close reports Negative with no player.
            _farPlayersRequested = false;
            base.Close(forcibly);
            _viewModel.UpdateModel(null);

            if (!forcibly)
                OnClosed(WindowButtonType.Negative, null);
        }

        private void AccountOnUpdated()
        {
            // The model is updated even while the window is hidden. Only a shown view is redrawn.
            _viewModel.InitializeModel(_account.PlayerId, _account.PlayerName, _account.Skin);
            if (_view.IsShown)
                _view.Refresh();
        }

        private void ViewOnActionButtonClicked()
        {
            if (_farPlayersRequested)
                RequestFarPlayers();
            else
                _view.Refresh();
        }

        /// <summary>
        /// Choosing a player reports Positive with that player. This handler does not close the
        /// window.
        /// </summary>
        protected void ViewOnItemClicked(EnemyInfo enemyInfo) => OnClosed(WindowButtonType.Positive, enemyInfo);

        private void ViewOnRequestPlayersList()
        {
            if (_farPlayersRequested)
                return;

            RequestFarPlayers();
        }

        private void RequestFarPlayers()
        {
            _view.ShowSpinner();
            // The flag is set after the event is raised, so it is still false if a handler answers
            // synchronously through SetFarPlayers.
            RequestPlayersList?.Invoke();
            _farPlayersRequested = true;
        }

        protected override void OnEscapePressed()
        {
            base.OnEscapePressed();
            // Escape reports Negative with no player after the base handling.
            OnClosed(WindowButtonType.Negative, null);
        }
        
        private void ViewOnGoToFriendsClicked()
        {
            _farPlayersRequested = false;
            // Calls the base Close directly, so this class's Negative report is skipped and
            // Neutral is reported instead.
            base.Close(false);
            _viewModel.UpdateModel(null);
            OnClosed(WindowButtonType.Neutral, null);
        }

        private void OnClosed(WindowButtonType buttonType, EnemyInfo enemyInfo) => Closed?.Invoke(buttonType, enemyInfo);
    }
}
