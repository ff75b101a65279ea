using Zenjector.Interface;

namespace Planet.View.Game.HUD.Controls
{
    /// <summary>
    /// Provides common API for player controls in the game
    /// </summary>
    public interface IControlsView : IView
    {
        /// <summary>
        /// Gets or sets a bool flag that determines whether the player is sneaking
        /// </summary>
        bool IsSneakMode { get; set; }

        /// <summary>
        /// Gets height of the sneak button
        /// </summary>
        int SneakButtonHeight { get; }

        /// <summary>
        /// Gets transformation object of the sneak button
        /// </summary>
        ITransform SneakButtonTransform { get; }

        /// <summary>
        /// Gets root NGUI widget of the controls
        /// </summary>
        UIWidget Widget { get; }

        /// <summary>
        /// Shows or hides the cross
        /// </summary>
        /// <param name="value">Visibility flag</param>
        void EnableCross(bool value);

        /// <summary>
        /// Sets negative offset to controls position
        /// </summary>
        /// <param name="offset">Offset value relative to anchors</param>
        void SetOffset(int offset);
    }
}
