using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.Fade
{
	/// <summary>
	/// Fade overlay. Completion is reported by FadeInComplete and FadeOutComplete, and IsFade gives
	/// the current state.
	/// </summary>
	public interface IFade : IReleasable
	{
		/// <summary>
		/// Occurs when fadein complete
		/// </summary>
		event System.Action FadeInComplete;
		/// <summary>
		/// Occurs when fadeout complete
		/// </summary>
		event System.Action FadeOutComplete;
		/// <summary>
		/// Gets a value indicating whether this instance is fade.
		/// </summary>
		bool IsFade { get; }
	}
}
