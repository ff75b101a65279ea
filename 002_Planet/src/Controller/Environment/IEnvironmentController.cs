using Planet.Service;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
	/// <summary>
	/// Controls Day/Night parametrs: skyline, sun light.
	/// </summary>
	public interface IEnvironmentController : IReleasable
    {
        /// <summary>
        /// Occurs when sky light level changed.
        /// </summary>
        event System.Action SkyLightLevelChanged;

        /// <summary>
        /// Color32, so channels are bytes from 0 to 255, unlike the float Color of
        /// ICloudsController.
        /// </summary>
        UnityEngine.Color32 SkyBackgroundColor { get; set; }

        /// <summary>
        /// Gets a value indicating whether player is wet.
        /// </summary>
        bool WaterBreathing { get; }

        /// <summary>
        /// Process changes depend on server parameters.
        /// </summary>
        void ChangeEnvironment(bool force = false);
        /// <summary>
        /// Disable takes no camera, and Enable needs the camera transform again. SetFollowCamera
        /// changes the followed transform separately. GetLight takes float sky and block light and
        /// returns Color32. ChangeEnvironment's force defaults to false.
        /// </summary>
        void Disable();
		/// <summary>
		/// Enabless the environment controller.
		/// </summary>
		void Enable(ITransform cameraTransform);
		/// <summary>
		/// Enables the environment renderers.
		/// </summary>
		void EnableEnvironmentRenderers(bool value);
		/// <summary>
		/// Enables the night vision.
		/// </summary>
		void EnableNightVision(bool state);
		/// <summary>
		/// Fixs the part of day.
		/// </summary>
		void FixPartOfDay(pPartOfDay? partOfDay);
        /// <summary>
        /// Gets the block light at the position
        /// </summary>
        /// <returns>Color by position</returns>
        /// <param name="position">Block position</param>
        UnityEngine.Color32 GetBlockLight(Vector3i position);
        /// <summary>
        /// Returns light level with controlling for maximum and minimum level.
        /// </summary>
        UnityEngine.Color32 GetLight(float skyLight, float blockLight);
        /// <summary>
        /// Sets distances of visibility
        /// </summary>
        /// <param name="isWaterBreathing">True in case, when player in visible water</param>
        void SetFogDistancesUnderWater(bool isWaterBreathing);
		/// <summary>
		/// Sets the follow camera.
		/// </summary>
		void SetFollowCamera(ITransform cameraTransform);
		/// <summary>
		/// Sets the field of view for sky camera
		/// </summary>
		void SetSkyCameraFieldOfView(int value);
        /// <summary>
        /// Updates the weather on current location.
        /// </summary>
        /// <param name="weatherState">Weather state.</param>
        void ToggleWeatherState(pWeatherState weatherState);
        /// <summary>
        /// Refreshs the settings.
        /// </summary>
        void UpdateSettings();
    }
}
