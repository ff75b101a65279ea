/*
 * Reports whether the previous run crashed, exposes related flags and start and final look radii,
 * and offers crash checking and flag reset.
 */
using System;

namespace Planet.Service.CrashWatcher
{
	public interface ICrashWatcherService
	{
		/// <summary>
		/// The event argument type is nested in the concrete CrashWatcherService class, so this
		/// interface depends on that class.
		/// </summary>
		event Action<CrashWatcherService.CheckCrashDialogResult> CrashDialogClosed;

		bool CrashedLastTime { get; }
		bool DontShowRateUs { get; }
		int FinalLookRadius { get; }
		int StartLookRadius { get; }

		void CheckCrash(bool topNotificationInsteadDialog);
		void ResetCrashFlag();
	}
}
