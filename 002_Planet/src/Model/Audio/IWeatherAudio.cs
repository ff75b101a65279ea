/*
 * Exposes weather-related clips as read-only properties, released through the inherited
 * UnloadResources.
 */
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IWeatherAudio : IManagedAudio
	{
		AudioClip Lightning
		{
			get;
		}
		AudioClip Rain
		{
			get;
		}
		AudioClip FireExtinguishing
		{
			get;
		}
	}
}
