using System.Collections.Generic;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.DailyBonusWindow
{
	/// <summary>
	/// Manages daily bonus window.
	/// </summary>
	public interface IDailyBonusWindowController : IModalViewController, IReleasable
	{
		/// <summary>
		/// Item details keyed by int, passed with the bonus data.
		/// </summary>
		void SetData(pDailyBonus dailyBonus, Dictionary<int,pItem> items);

		void UpdateView();

		void DestroyParticleEffects();
	}
}
