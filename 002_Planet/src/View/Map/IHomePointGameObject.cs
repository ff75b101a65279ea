using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Map
{
    // Грани Chunk-a, "точка дома"
    public interface IHomePointGameObject : ITestableComponent
    {
        /// <summary>
        /// Flag that UpdateVisibilityState is expected to use.
        /// </summary>
        bool ShouldBeDisplayed { get; set; }

        // Установка новой позиции
        void UpdatePosition(Vector3? position);

        // Обновление видимости
        void UpdateVisibilityState();
    }
}
