/*
 * In-game menu whose visible buttons depend on the game mode and whose vertical position shifts to
 * keep clear of an offset region. Each button click, and a click on the blocking collider (treated
 * as Back), is raised through ButtonClicked with its GameMenuButtonType. SetGameType fills the
 * _enabledButtons flags, and SetButtonsState applies them. SetButtonsState then parks the
 * background and table at y = 1000 and waits for the quit button's sprite to change.
 * QuitButtonBackgroundOnChange then measures the laid-out table, sizes the background, moves both
 * back and replays any offset SetOffset stored meanwhile. A _height of 0 means this measurement is
 * still pending.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.GameMenu
{
    public class GameMenuView : OffsettableView,
        IGameMenuView
    {
        public event Action<GameMenuButtonType> ButtonClicked;

        [Specify("Content/1.Label")]
        private UILabel _label;

        [Specify("Background")]
        protected UISprite Background;

        [Specify("Content")]
        protected UITablePositioned ButtonsTable;

        [Specify("Content/9.QuitButton")]
        protected UIButtonAdv QuitButton;

        [Specify("Content/8.AchievementButton")]
        protected UIButtonAdv AchievementButton;

        [Specify("Content/10.BackToGameButton")]
        private UIButtonAdv _backGameButton;

        [Specify("Content/4.Map")]
        private UIButtonAdv _mapButton;

        [Specify("Content/5.PlayersListButton")]
        private UIButtonAdv _playerListButton;

        [Specify("Content/6.OptionsButton")]
        private UIButtonAdv _optionsButton;

        [Specify("Content/7.RespawnButton")]
        private UIButtonAdv _respawnButton;

        [Specify("Content/3.BuyChunkButton")]
        private UIButtonAdv _rentChunkButton;

        [Specify("Content/2.RentedChunksButton")]
        protected UIButtonAdv RentedChunkListButton;

        [Specify("BlockingCollider")]
        private UIWidget _blockingCollider;

        /// <summary>
        /// Holds only the flag-controlled buttons. Back, Quit and the rented-chunk list are not in
        /// it, so SetButtonsState never toggles them.
        /// </summary>
        private readonly Dictionary<GameMenuButtonType, UIButtonAdv> _buttons;

        /// <summary>
        /// Bit flags of the buttons to show, combined with | and tested with HasFlagFast.
        /// </summary>
        private GameMenuButtonType _enabledButtons;

        private GameType _gameType;

        private int _height;

        /// <summary>
        /// The offset last applied, used to skip a repeated SetOffset with the same value.
        /// </summary>
        private int _lastOffset;

        /// <summary>
        /// An offset requested before the height was measured, replayed by
        /// QuitButtonBackgroundOnChange.
        /// </summary>
        private Couple<int, OffsetDirection> _offset;


        protected UIButtonAdv MapButton
        {
            get { return _mapButton; }
        }


        public GameMenuView(
            [Resource(
                "Prefabs/View/Game/GameMenu",
                ScenePath = "UIRoot/Game/Windows",
                DontCreateDuplicates = true)] TestableGameObject obj,
            IUIRootInheritor uiRoot,
            ILocalizationService localizationService) : base(obj, localizationService)
        {
            if (DeviceInfo.IsStandalone)
            {
                this.SetLocalScale(0.75f);
            }
            _backGameButton.Clicked += () => OnButtonClicked(GameMenuButtonType.Back);
            QuitButton.Clicked += () => OnButtonClicked(GameMenuButtonType.Quit);
            // The chunk list button starts hidden and is shown only through SetParameters.
            RentedChunkListButton.Enabled = false;
            RentedChunkListButton.Clicked += () => OnButtonClicked(GameMenuButtonType.ChunkList);

            _buttons = new Dictionary<GameMenuButtonType, UIButtonAdv>
                {
                    {GameMenuButtonType.PlayerList, _playerListButton},
                    {GameMenuButtonType.Respawn, _respawnButton},
                    {GameMenuButtonType.Map, _mapButton},
                    {GameMenuButtonType.RentChunk, _rentChunkButton},
                    {GameMenuButtonType.Options, _optionsButton},
                    {GameMenuButtonType.Achievement, AchievementButton}
                };
            foreach (var keyValuePair in _buttons)
            {
                var buttonType = keyValuePair.Key;
                // buttonType is a per-entry local, so each handler raises its own button's type.
                keyValuePair.Value.Clicked += () => OnButtonClicked(buttonType);
            }
            _blockingCollider.SetUnifiedAnchor(uiRoot.Transform);
            // The collider is anchored to the UI root transform, and a click on it raises Back as
            // if the back button were pressed.
            UIEventListener.Get(_blockingCollider.gameObject).onClick += go => OnButtonClicked(GameMenuButtonType.Back);
        }

        public void DisableChunkRent()
        {
            // Does nothing if RentChunk is already off. Otherwise the call is allowed only in
            // Creative, where it clears that one flag and restarts the layout.
            if (!_enabledButtons.HasFlagFast(GameMenuButtonType.RentChunk)) return;
            if (_gameType != GameType.Creative)
            {
                SLogger.LogError(SLogger.LogComponents.GUI,
                    "Usage of this method is supported only for GameType.Creative");
                return;
            }
            _enabledButtons &= ~GameMenuButtonType.RentChunk;
            SetButtonsState();
        }

        public void SetGameType(GameType gameType)
        {
            _gameType = gameType;
            // Each listed mode replaces the whole flag set. Tutorial keeps the current flags,
            // which are none if no mode was set before. OwnedRooms is logged and handled by a
            // recursive call with Creative, which also overwrites _gameType with Creative.
            switch (gameType)
            {
                case GameType.Survival:
                    _enabledButtons = GameMenuButtonType.PlayerList |
                                      GameMenuButtonType.Options |
                                      GameMenuButtonType.Respawn |
                                      GameMenuButtonType.Achievement;
                    SetButtonsState();
                    break;
                case GameType.Creative:
                    _enabledButtons = GameMenuButtonType.Map |
                                      GameMenuButtonType.PlayerList |
                                      GameMenuButtonType.Options |
                                      GameMenuButtonType.RentChunk;
                    SetButtonsState();
                    break;
                case GameType.SingleplayerSurvival:
                    _enabledButtons = GameMenuButtonType.Options | GameMenuButtonType.Respawn;
                    SetButtonsState();
                    break;
                case GameType.SingleplayerCreative:
                    _enabledButtons = GameMenuButtonType.Options;
                    SetButtonsState();
                    break;
                case GameType.OwnedRooms:
                    SLogger.Log(SLogger.LogComponents.GUI, () => "GameType.OwnedRooms is unsupported");
                    SetGameType(GameType.Creative);
                    break;
                case GameType.Tutorial:
                    SetButtonsState();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("gameType", gameType, null);
            }
        }

        public void SetParameters(bool showChunkListButton, bool supportMap)
        {
            if (_gameType != GameType.Creative)
            {
                SLogger.LogError(SLogger.LogComponents.GUI,
                    "Usage of this method is supported only for GameType.Creative");
                return;
            }
            // If both buttons already match the request, no relayout is started.
            if (RentedChunkListButton.Enabled == showChunkListButton && MapButton.Enabled == supportMap) return;
            // Parking the background and table at y = 1000 keeps them out of place while the table
            // repositions. Setting _height to 0 makes SetOffset store offsets until
            // QuitButtonBackgroundOnChange measures the new height.
            Background.SetLocalPositionY(1000);
            ButtonsTable.SetLocalPositionY(1000);
            QuitButton.BackgroundSprite.onChange += QuitButtonBackgroundOnChange;
            _height = 0;
            RentedChunkListButton.Enabled = showChunkListButton;
            MapButton.Enabled = supportMap;
            ButtonsTable.repositionNow = true;
        }

        public override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            // Until the menu has been measured, the request is only stored.
            if (_height == 0)
            {
                _offset = new Couple<int, OffsetDirection>(offset, offsetDirection);
                return;
            }
            if (_lastOffset == offset) return;
            int value;
            // distance is half the menu height, and halfYDistance is the highest centre y that
            // keeps the menu within ±halfY. For example, halfY 384 and height 200 give distance
            // 100 and halfYDistance 284.
            var distance = Mathf.FloorToInt(_height * 0.5f);
            var halfY = Mathf.FloorToInt(Tools.Tools.NGUIScreenResolution.Z * 0.5f);
            var halfYDistance = halfY - distance;
            switch (offsetDirection)
            {
                case OffsetDirection.Top:
                    // The region covers the top offset units, so value is the highest centre that
                    // clears it. If the menu already sits lower, it is not moved. Otherwise it is
                    // centred between the bottom limit and value: offset 100 gives value 184 and
                    // additional 468, so value becomes 184 - 234 = -50. When additional < 0 the
                    // menu is clamped to the bottom limit, -284.
                    value = halfYDistance - offset;
                    if (value > Obj.Transform.LocalPosition.y && offset > 0)
                    {
                        return;
                    }
                    var additional = halfYDistance + value;
                    if (additional < 0)
                    {
                        value = -halfYDistance;
                    }
                    else value -= Mathf.FloorToInt(additional*0.5f);
                    break;
                case OffsetDirection.Bottom:
                    // Mirror of Top: value is the lowest centre that clears a bottom region, and a
                    // menu already higher is left alone. Offset 100 gives value -184, and adding
                    // floor((284 + 184) / 2) = 234 gives 50, midway to the top limit. A value
                    // whose top edge would pass halfY is clamped to 284.
                    value = offset - halfYDistance;
                    if (value < Obj.Transform.LocalPosition.y && offset > 0)
                    {
                        return;
                    }
                    if (distance + value > halfY)
                        value = halfYDistance;
                    else value += Mathf.FloorToInt((halfYDistance - value) * 0.5f);
                    break;
                case OffsetDirection.None:
                    // None leaves both the position and _lastOffset unchanged.
                    return;
                default:
                    throw new ArgumentOutOfRangeException("offsetDirection", offsetDirection, null);
            }
            Obj.Transform.LocalPosition = new Vector3(Obj.Transform.LocalPosition.x, value, Obj.Transform.LocalPosition.z);
            _lastOffset = offset;
        }

        public override IList<IReleasable> Release()
        {
            // Drops all subscribers before the base release.
            ButtonClicked = null;
            return base.Release();
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return null;
        }

        /// <summary>
        /// Runs once per relayout. Assigning null clears every onChange handler, so repeated +=
        /// from SetButtonsState and SetParameters do not stack into several calls.
        /// </summary>
        protected void QuitButtonBackgroundOnChange()
        {
            Background.SetLocalPositionY(0);
            ButtonsTable.SetLocalPositionY(0);
            QuitButton.BackgroundSprite.onChange = null;
            // The height is the table's bounds plus 14: a table 300 high gives 314. That value
            // becomes the background height and the basis of SetOffset.
            _height = (int) (NGUIMath.CalculateRelativeWidgetBounds(ButtonsTable.transform).size.y + 14);
            Background.height = _height;
            if (_offset != null)
            {
                SetOffset(_offset.First, _offset.Second);
            }
        }

        protected void SetButtonsState()
        {
            Background.SetLocalPositionY(1000);
            ButtonsTable.SetLocalPositionY(1000);
            _height = 0;
            foreach (var keyValuePair in _buttons)
            {
                var button = keyValuePair.Value;
                var type = keyValuePair.Key;
                if (_enabledButtons.HasFlagFast(type))
                {
                    button.Enabled = true;
                }
                else button.Enabled = false;
            }
            // The next change of the quit button's sprite starts the measurement that brings the
            // menu back into place.
            QuitButton.BackgroundSprite.onChange += QuitButtonBackgroundOnChange;
        }

        protected override void UpdateLocalization()
        {
            _backGameButton.Text = LangResources.Common.BackToGame;
            _mapButton.Text = LangResources.Common.Map;
            _playerListButton.Text = LangResources.Common.PlayersList;
            _optionsButton.Text = LangResources.Common.Options;
            QuitButton.Text = LangResources.Common.QuitToTitle;
            _respawnButton.Text = LangResources.Common.Respawn;
            _rentChunkButton.Text = LangResources.ChunkRent.RentChunk;
            RentedChunkListButton.Text = LangResources.ChunkRent.ChunkList;
            AchievementButton.Text = LangResources.Achievements.AchievementsLabel;
            _label.text = LangResources.Game.GameMenu;
        }

        private void OnButtonClicked(GameMenuButtonType buttonType)
        {
            // Copying the event to a local means a handler removed between the check and the call
            // cannot cause a null invocation.
            var handler = ButtonClicked;
            if (handler != null) handler(buttonType);
        }

        public void DisableAchievementsButton()
        {
            if (_enabledButtons.HasFlagFast(GameMenuButtonType.Achievement))
            {
                // XOR clears the flag here because the check above ensures it is set. Unlike
                // DisableChunkRent, no game-type restriction applies.
                _enabledButtons ^= GameMenuButtonType.Achievement;
                SetButtonsState();
            }
        }
    }
}
