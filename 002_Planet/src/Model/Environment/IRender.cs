/*
 * Wraps global render settings: fog on/off, fog color and distances, and the skybox material.
 * FogStartSquareDistance is read-only, beside the settable FogStartDistance.
 */
using UnityEngine;

namespace Planet.Model.Environment
{
	public interface IRender
	{
		bool Fog
		{
			get;
			set;
		}
		Color32 FogColor
		{
			get;
			set;
		}
		float FogEndDistance
		{
			get;
			set;
		}
		float FogStartDistance
		{
			get;
			set;
		}
		float FogStartSquareDistance
		{
			get;
		}
		Material SkyboxMaterial
		{
			get;
			set;
		}
	}
}
