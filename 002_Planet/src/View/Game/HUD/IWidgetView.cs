using System;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.HUD
{
    /// <summary>
    /// Provides API for game head-up display widget
    /// </summary>
    public interface IWidgetView : IView
    {
        /// <summary>
        /// Invokes when widget gets ready after widget links refresh command
        /// </summary>
        event Action Ready;

        /// <summary>
        /// Gets the rectangle that contains the dead area of the HUD
        /// </summary>
        Rect DeadArea { get; }

        /// <summary>
        /// Gets instance of NGUI UserInterface widget that is a root object of the UI hierarchy
        /// </summary>
        UIWidget Widget { get; }

        /// <summary>
        /// Sets the anchor point for a script that governs the placement of the HUD on the screen
        /// </summary>
        /// <param name="anchor">An instance of one of the NGUI widgets, which is needed to place a user interface</param>
        void SetAnchor(AnchorAdvanced anchor);

        /// <summary>
        /// Sets the anchor point for a script that governs the placement of the HUD on the screen
        /// </summary>
        /// <param name="parent">An instance of one of the NGUI widgets, which is needed to place a user interface </param>
        void SetAnchor(UIWidget parent);

        /// <summary>
        /// Sets the scale of the containers needed for emulating multi-touch
        /// </summary>
        /// <param name="scale">
        /// This float value is the multiplier for the default scale value in the GameHUDWidget instance
        /// according to the instructions in the comments of this variable
        /// </param>
        void SetScale(float scale);
    }
}
