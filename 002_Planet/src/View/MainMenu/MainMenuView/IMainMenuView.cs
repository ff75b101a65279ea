/*
 * Main menu view contract with two Initialize overloads, one for the language picker and one for
 * the game mode list. Menu presses come back as MainMenuActionType, and language picks come back
 * as a string. The mode list raises Ready and also Change with an int, and List, Items and
 * VersionLabel are exposed directly.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.View.GameConfiguration;
using Planet.Tools.NGUIExtensions;
using Planet.View.MainMenu.MapSelect.MapSelectListItem;
using UnityEngine;

namespace Planet.View.MainMenu.MainMenuView
{
    public interface IMainMenuView : IOffsettableView
    {
        event Action<MainMenuActionType> ButtonClicked;
        event Action<string> LocalizationChanged;

        void Initialize(IList<SystemLanguage> supportedLocalizations, SystemLanguage current);

        void SetFriendshipButtonNotificationState(bool state);
        void UpdateCoins(long accountCoins);
        void UpdateInfo();

        event Action Ready;
        event Action<int> Change;

        UIScrollViewAdv List { get; }
        GameObject Items { get; }
        UILabel VersionLabel { get; }

        void CenterOnChild(IMapSelectListItem item);

        /// <summary>
        /// currentModeIndex is read as a position in gameConfigurationModes, so 0 means the first
        /// mode.
        /// </summary>
        void Initialize(List<GameConfigurationMode> gameConfigurationModes, int currentModeIndex);
    }
}
