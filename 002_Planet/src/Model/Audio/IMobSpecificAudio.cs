/*
 * Exposes fixed clips tied to particular mobs rather than picked by MobType. All are read-only,
 * and unloading comes from IManagedAudio.
 */
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IMobSpecificAudio : IManagedAudio
	{
		AudioClip WitchAmbient
		{
			get;
		}
		AudioClip WitchDrink
		{
			get;
		}
		AudioClip WitchThrow
		{
			get;
		}
		AudioClip EndermanPortal
		{
			get;
		}
		AudioClip EndermanStare
		{
			get;
		}
		AudioClip GhastFireBall
		{
			get;
		}
	}
}
