using Planet.Tools.NGUIExtensions;
using UnityEngine;

namespace Planet.View.Game.HUD.Controls
{
    /// <summary>
    /// Provides API for player controls in the game for standalone devices
    /// </summary>
    public interface ICreativeStandaloneControlsView : IControlsView
    {
        /// <summary>
        /// Gets or sets a bool flag that determines whether the player can fly
        /// </summary>
        bool IsFlyMode { get; set; }
    }
}
