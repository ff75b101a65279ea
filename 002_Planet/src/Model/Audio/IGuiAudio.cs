/*
 * Declares the six clips used for interface feedback, all read-only. There is no load or unload
 * member.
 */
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IGuiAudio
	{
		AudioClip ButtonClick
		{
			get;
		}
		AudioClip PhotoShoot
		{
			get;
		}
		AudioClip Notification
		{
			get;
		}
		AudioClip Blocker
		{
			get;
		}
		AudioClip Coins
		{
			get;
		}
		AudioClip Bonus
		{
			get;
		}
	}
}
