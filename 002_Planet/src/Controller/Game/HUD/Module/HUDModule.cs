/*
 * Holds HUD state shared by derived HUD modules. The view controller factory, UI root and game
 * menu controller come in through the constructor. The game type, controls view and input service
 * are set once, later, by Initialize. Until Initialize runs, GameType logs an error and answers
 * Creative, and ControlsView and UserInputService stay unset, so derived code should call
 * Initialize first. SetGameMenuParameters only forwards to the game menu controller.
 */
using System;
using System.Reflection;
using Planet.Controller.Game.GameMenu;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Tools;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.View.Game.HUD.Controls;
using Planet.View.Game.HUD.TopButtons;
using Planet.View.UIRootInheritor;
using Zenjector.Interface;
using Object = UnityEngine.Object;

namespace Planet.Controller.Game.HUD.Module
{
    public class HUDModule : IHUDModule
    {
        private readonly IGameMenuController _gameMenuController;
        protected readonly IViewControllerFactory ViewControllerFactory;
        private GameType? _gameType;
        protected IUserInputService UserInputService;

        protected IControlsView ControlsView { get; private set; }

        /// <summary>
        /// Backed by a nullable so an unset value can be told apart from a set one; reading it
        /// before Initialize logs an error and falls back to Creative instead of throwing.
        /// </summary>
        protected GameType GameType
        {
            get
            {
                if (_gameType.HasValue)
                {
                    return _gameType.Value;
                }
                SLogger.LogError("Accessing HUDModule.GameType before setting it");
                return GameType.Creative;
            }
        }

        protected IUIRootInheritor UIRootInheritor { get; set; }

        public HUDModule(IViewControllerFactory viewControllerFactory, IUIRootInheritor uiRootInheritor, 
            IGameMenuController gameMenuController)
        {
            UIRootInheritor = uiRootInheritor;
            ViewControllerFactory = viewControllerFactory;
            _gameMenuController = gameMenuController;
        }

        /// <summary>
        /// Combines five flags; virtual so derived modules can answer a different set.
        /// </summary>
        public virtual ReadyFlags AllReadyFlags
        {
            get
            {
                return ReadyFlags.PositionInfo | ReadyFlags.Chat | ReadyFlags.Toolbox | ReadyFlags.MediaShare | 
                    ReadyFlags.TopButtons;
            }
        }

        public bool IsShown { get; set; }

        /// <summary>
        /// Runs once only: a second call logs an error and keeps the first call's values, because
        /// _gameType already has a value.
        /// </summary>
        public void Initialize(GameType gameType, IControlsView controlsView, IUserInputService userInputService)
        {
            if (_gameType.HasValue)
            {
                SLogger.LogError("You can't reinitialize HUDModule");
                return;
            }
            ControlsView = controlsView;
            UserInputService = userInputService;
            _gameType = gameType;
        }

        public virtual void SetGameMenuParameters(bool shouldShowChunkListButton, bool mapSupported)
        {
            _gameMenuController.SetParameters(shouldShowChunkListButton, mapSupported);
        }
    }
}
