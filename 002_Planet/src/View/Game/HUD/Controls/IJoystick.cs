using System;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Controls
{
    /// <summary>
    /// Provides control API for moving controls of the player in the game.
    /// </summary>
    public interface IJoystick : ITestableComponent
    {
        /// <summary>
        /// Occurs when point position of the stick is changed
        /// </summary>
        event Action<Vector2> PositionChanged;

        /// <summary>
        /// Invokes when joystick refreshes its layout or external metrics change
        /// </summary>
        event Action Ready;

        /// <summary>
        /// Gets normalized dead area rectangle
        /// </summary>
        Rect DeadArea { get; }

        /// <summary>
        /// Gets transformation object of jump button for its outside binding
        /// </summary>
        Transform JumpButton { get; }

        /// <summary>
        /// Returns last cursor position
        /// </summary>
        Vector2 Position { get; }

        /// <summary>
        /// Returns screen size of joystick's background
        /// </summary>
        Vector2 Size { get; }
        /// <summary>
        /// Gets transformation object of the joystick component (for dragging)
        /// </summary>
        ITransform Transform { get; }

        /// <summary>
        /// Gets or sets a flag that determines whether the stick is drawn
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Needed to set the exclusion area between the player view and joystick component
        /// </summary>
        /// <param name="last">
        /// This rectangle is used as the exclusion area between the player display 
        /// component and the joystick component in the game; which means that any interactions
        /// with the game world within this rectangle by the player are prohibited.
        /// </param>
        void SetExclusionArea(Rect last);

        /// <summary>
        /// Sets inter-screen transfer flag of all elements related to stick
        /// </summary>
        /// <param name="isLeftHand">flag that determines inter-screen transfer</param>
        void SetLeftHandMode(bool isLeftHand);

        /// <summary>
        /// Sets negative offset to joystick position
        /// </summary>
        /// <param name="offset">Offset value relative to anchors</param>
        void SetOffset(int offset);

        /// <summary>
        /// Sets the scale of the containers needed for emulating multi-touch
        /// </summary>
        /// <param name="scale">
        /// This float value is the multiplier for the default scale value in the GameHUDWidget instance
        /// according to the instructions in the comments of this variable multiplied by .5f (half of HUD scale)
        /// </param>
        void SetScale(float scale);

        /// <summary>
        /// Stops joystick and sets its position to zero point
        /// </summary>
        void Stop();
    }
}
