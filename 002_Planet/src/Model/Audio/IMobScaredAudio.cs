/*
 * Picks a scared clip for a given MobType. Release comes from the inherited UnloadResources.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IMobScaredAudio : IManagedAudio
	{
		AudioClip GetRandomSound(MobType mobType);
	}
}
