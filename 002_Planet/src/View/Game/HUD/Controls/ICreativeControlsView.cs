using Planet.Enums;
using System;

namespace Planet.View.Game.HUD.Controls
{
    /// <summary>
    /// Provides API for player controls in the game for touch devices
    /// </summary>
    public interface ICreativeControlsView : ITouchControlsView
    {
        /// <summary>
        /// Gets or sets a bool flag that determines whether the player can fly
        /// </summary>
        bool IsFlyMode { get; set; }

        /// <summary>
        /// Is generated when you press the fly mode button 
        /// </summary>
        event Action FlyButtonClick;

        /// <summary>
        /// Occurs when you press or release the sneaking button
        /// </summary>
        event Action<bool> SneakButtonPress;
    }
}
