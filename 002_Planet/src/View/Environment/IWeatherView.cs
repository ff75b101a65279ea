using System;
using Planet.Enums.Environment;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Environment
{
    /// <summary>
    /// Provides management API of weather related entities
    /// </summary>
    public interface IWeatherView : IReleasable
    {
        /// <summary>
        /// Gets or sets currently chosen texture offset for rain mesh
        /// </summary>
        Vector2 RainTextureOffset { get; set; }

        /// <summary>
        /// Gets or sets currently chosen texture offset for snow mesh
        /// </summary>
        Vector2 SnowTextureOffset { get; set; }

        /// <summary>
        /// Process all precipitation disappearance
        /// </summary>
        void FadeIn();

        /// <summary>
        /// Process all precipitation apperance
        /// </summary>
        void FadeOut(Action onFadingRainComplete);
        
        /// <summary>
        /// Shows or hides mesh of weather that is currently active
        /// </summary>
        /// <param name="state">Flag to show or hide currently active weather mesh</param>
        void SetActive(bool state);

        /// <summary>
        /// Sets mesh and material depending on weather type
        /// </summary>
        /// <param name="mesh">Mesh that will be applied</param>
        /// <param name="weatherType">Weather type which will be applied</param>
        void SetPrecipitationMesh(Mesh mesh, WeatherType weatherType);

        /// <summary>
        /// Sets rain particle mesh that supposed to imitate splashes of rain
        /// </summary>
        /// <param name="mesh">Mesh to set for views mesh filter</param>
        void SetSplashRainMesh(Mesh mesh);

        /// <summary>
        /// Sets a weather state that should be displayed by the view
        /// </summary>
        /// <param name="weatherState">State of the weather</param>
        void SetWeatherState(protocol.pWeatherState weatherState);
    }
}
