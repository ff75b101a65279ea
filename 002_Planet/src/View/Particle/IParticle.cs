using UnityEngine;
using Planet.Enums;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Particle
{
    /// <summary>
    /// Общий интерфейс для эффектов - частиц.
    /// </summary>
    public interface IParticle : ITestableComponent, IPoolable, IRuntimeInstantiatedItem
    {
        /// <summary>
        /// Проверка, уничтожен ли эффект.
        /// </summary>
        bool IsDestroyed { get; }

        /// <summary>
        /// Все системы частиц.
        /// </summary>
        ParticleSystem[] ParticleSystems { get; }

        /// <summary>
        /// Тип эффекта - частицы.
        /// </summary>
        ParticleType ParticleType { get; }

        /// <summary>
        /// Позиция в мире.
        /// </summary>
        Vector3 Position { get; set; }

        /// <summary>
        /// Поворот.
        /// </summary>
        int Rotation { set; }
    }
}
