using Planet.Enums;
using Planet.Enums.View;
using System;
using UnityEngine;

namespace Planet.View.Game.GameMenu
{
    /// <summary>
    /// Provides access to the core methods of the menu game window
    /// </summary>
    public interface IGameMenuView : IOffsettableView, IInteractableView
    {
        /// <summary>
        /// Called when any menu game window button is pressed
        /// </summary>
        event Action<GameMenuButtonType> ButtonClicked;

        /// <summary>
        /// Changes active state of chuck rent button
        /// </summary>
        void DisableChunkRent();

        /// <summary>
        /// Setup parameters for game window
        /// </summary>
        void SetParameters(bool showChunkListButton, bool supportMap);

        /// <summary>
        /// Sets the game type.
        /// </summary>
        /// <param name="gameType">Game type.</param>
        void SetGameType(GameType gameType);

        /// <summary>
        /// Hides or disables the achievements button where achievements are unavailable.
        /// </summary>
        void DisableAchievementsButton();
    }
}
