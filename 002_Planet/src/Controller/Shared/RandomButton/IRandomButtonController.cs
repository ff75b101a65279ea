/*
 * Declares a clickable view button set up by SetParameters with text, sprite, frame, color, an
 * optional animation time (default 0 seconds) and an optional anchor (default null), and moved by
 * SetOffset.
 */
using System;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Shared.RandomButton
{
    public interface IRandomButtonController : IViewController
    {
        event Action Clicked;

        void SetOffset(int offset);

        void SetParameters(string text, string spriteName, bool showFrame, Color color, int animationSeconds = 0, AnchorAdvanced anchorAdvanced = null);
    }
}
