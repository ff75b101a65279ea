/*
 * RateUs takes an action to run next, and SkipShowingRateUsOnce is a write-only flag.
 */
using System;

namespace Planet.Service.Rate
{
	public interface IRateService
	{
		void RateUs(Action nextAction);

		bool SkipShowingRateUsOnce { set; }
	}
}
