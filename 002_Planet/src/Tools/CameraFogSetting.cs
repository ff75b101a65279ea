/*
 * Sets global fog to enableFog while this component is enabled, and restores the fog state it
 * saved when it is disabled.
 */
using UnityEngine;

namespace Planet.Tools
{
	[RequireComponent(typeof(Camera))]
	public class CameraFogSetting : MonoBehaviour
	{
		[SerializeField]
		private bool enableFog;

		private bool previousFogState;

		private void OnDisable()
		{
			RenderSettings.fog = previousFogState;
		}

		private void OnEnable()
		{
			previousFogState = RenderSettings.fog;
			RenderSettings.fog = enableFog;
		}
	}
}
