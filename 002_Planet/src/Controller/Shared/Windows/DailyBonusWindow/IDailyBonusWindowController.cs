/*
 * Daily bonus window contract: takes shop items as bonus data, shows itself with forceShow
 * defaulting to true, and exposes an update call.
 */
using System.Collections.Generic;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.DailyBonusWindow
{
	/// <summary>
	/// Manages daily bonus window.
	/// </summary>
	public interface IDailyBonusWindowController : IModalBaseViewController, IReleasable
	{
		void SetShopData(List<pShopItem> bonusItems);
		void Show(bool forceShow = true);
		void Update();
	}
}
