/*
 * Same shape as the other mob audio groups, but it declares its own UnloadResources instead of
 * extending IManagedAudio.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IMobIdleAudio
	{
		void UnloadResources();
		AudioClip GetRandomIdle(MobType mobType);
	}
}
