/*
 * Picks an attack clip for a given MobType. Release comes from the inherited UnloadResources.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IMobAttackAudio : IManagedAudio
	{
		AudioClip GetRandomSound(MobType mobType);
	}
}
