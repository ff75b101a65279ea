/*
 * Returns the splash clip for the dry case and for the in-water case. Despite the Play prefix,
 * both methods return an AudioClip to the caller.
 */
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface ISplashPotionAudio
	{
		AudioClip PlaySplashPotion();
		AudioClip PlaySplashPotionInWater();
		void Unload();
	}
}
