using System;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Controller.Shared.AdsTools
{
	/// <summary>
	/// Controller for ads in map
	/// </summary>
	public interface IAdsToolsController : IReleasable
	{
		/// <summary>
		/// Occurs when ad completed
		/// </summary>
		event Action<bool> AdToolCompleted;

		void DestroyAd();
		/// <summary>
		/// Takes a set, so each ad type appears at most once.
		/// </summary>
		void SetRewardedAdTypeToPlay(HashSet<Zenjector.AdType> adTypeToDisplay);
	}
	public enum AdType
	{
		Rewarded,
		Interstitial,
		Banner,
		NonSkippableVideo
	}
}
