using System;
using Planet.Enums.View;
using Planet.Tools.Map;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.RentChunkView
{
    /// <summary>
    /// Интерфейс для кнопок в меню выбора чанков.
    /// </summary>
    public interface IChunkButton : ITestableComponent, IRuntimeInstantiatedItem
    {
        /// <summary>
        /// Passes the button itself so handlers know which chunk was clicked.
        /// </summary>
        event Action<IChunkButton> Clicked;
        /// <summary>
        /// A long press reports only the chunk position, not the button.
        /// </summary>
        event Action<Vector2i> LongPressed;

        /// <summary>
        /// Определяет, доступен ли чанк под кнопкой для аренды.
        /// </summary>
        ChunkRentStatus Rentability { get; set; }

        /// <summary>
        /// Признак того, что кнопка чанка выбрана.
        /// </summary>
        bool Selected { get; set; }


        /// <summary>
        /// Size and screen position place the button over the chunk it stands for.
        /// </summary>
        void Initialize(ITransform buttonsContainer, Vector2i chunkPosition, Vector3 screeenPosition, float size);
    }
}
