using UnityEngine;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Particle
{
    /// <summary>
    /// Интерфейс для эффекта брызг (батарейка, кокончик, кактус).
    /// </summary>
    public interface ISplashParticle : IParticle
    {
        /// <summary>
        /// Установка цветов в системе частиц.
        /// </summary>
        /// <param name="metadata">Метадата блока.</param>
        void SetColor(int metadata);
    }
}
