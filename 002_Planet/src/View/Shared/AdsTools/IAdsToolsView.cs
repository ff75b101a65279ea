using System;
using Planet.Ads;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.View.Shared.AdsTools
{
    /// <summary>
    /// Интерфейс для игровой части, отображающей области для кликов по рекламе
    /// </summary>
    public interface IAdsToolsView : IView
    {
        /// <summary>
        /// Событие, вызывающееся при клике по рекламной области
        /// </summary>
        event Action Clicked;

        /// <summary>
        /// Событие, сообщающее об изменении слепой зоны
        /// </summary>
        event Action<Rect> DeadAreaChanged;

        /// <summary>
        /// Скрывает фон
        /// </summary>
        void HideBackground();

        /// <summary>
        /// Скрывает кнопку закрытия
        /// </summary>
        void HideCloseButton();

        /// <summary>
        /// Устанавливает размер фона
        /// </summary>
        /// <param name="offset">Отступ до края экрана</param>
        /// <param name="offsetDirection">Направление отступа, со стороны которого фон будет прижат к краю экрана</param>
        void SetBackgroundSize(int offset, OffsetDirection offsetDirection);

        /// <summary>
        /// Отображает фон
        /// </summary>
        void ShowBackground();

        /// <summary>
        /// Показывает кнопку закрытия в заданной позиции
        /// </summary>
        /// <param name="screenPosition">Координаты позиции кнопки закрытия относительно нижнего-левого угла экрана</param>
        void ShowCloseButton(Vector2i screenPosition);
    }
}
