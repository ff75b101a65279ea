using System;
using Planet.Tools.NGUIExtensions;
using UnityEngine;

namespace Planet.View.Shared.RandomButton
{
    /// <summary>
    /// Button view with a text, a sprite and an optional animation length.
    /// </summary>
    internal interface IRandomButtonView : IView
    {
        /// <summary>
        /// Событие нажатия на кнопку.
        /// </summary>
        event Action Clicked;

        /// <summary>
        /// Anchored with an AnchorAdvanced.
        /// </summary>
        void SetAnchor(AnchorAdvanced anchorAdvanced);

        /// <summary>
        /// Настройки кнопки.
        /// </summary>
        /// <param name="text">Текст.</param>
        /// <param name="showFrame">Показывать рамку.</param>
        /// <param name="color">Цвет.</param>
        void SetParameters(string text, string spriteName, bool showFrame, Color color, int animationSeconds = 0);
    }
}
