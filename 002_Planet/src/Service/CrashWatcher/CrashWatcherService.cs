/*
 * Detects whether the previous run ended abnormally by keeping a persisted "application is
 * started" flag in the options. The flag is set on startup and on focus gain, and cleared on quit
 * and on focus loss. If it is still set when the next session starts, the crash path runs. On
 * non-standalone devices that path can lower the chunklet look radius by one and sends an
 * analytics event. Later, CheckCrash reports the radius change either as a top notification or as
 * a three-button dialog, and the dialog's button is forwarded through CrashDialogClosed.
 * Low-memory warnings are reported once per session and trigger a GC plus an asset unload.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.Windows.DialogWindow;
using static Planet.Enums.LangResources;
using Planet.Enums.View;
using Planet.Scripts.Enums.View;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using Planet.Service.TopNotification;
using Planet.Tools;
using Planet.View.CrashWatcher;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.Service.CrashWatcher
{
    public class CrashWatcherService : TestableComponent, ICrashWatcherService
    {
        public event Action<CheckCrashDialogResult> CrashDialogClosed;

        /// <summary>
        /// Set by the crash path and cleared by ResetCrashFlag; CheckCrash does nothing while it is
        /// false.
        /// </summary>
        public bool CrashedLastTime { get; private set; }
        /// <summary>
        /// Set alongside CrashedLastTime but never cleared here, so it stays true for the rest of
        /// the session.
        /// </summary>
        public bool DontShowRateUs { get; private set; }
        /// <summary>
        /// Look radius after any crash-time decrement; it equals StartLookRadius when nothing was
        /// lowered.
        /// </summary>
        public int FinalLookRadius { get; private set; }
        public int StartLookRadius { get; private set; }

        [Specify] private readonly Planet.View.CrashWatcher.CrashWatcher _crashWatcher;

        private readonly IOptionsService _optionsService;

        private readonly ITopNotificationService _topNotificationService;

        private readonly IWindowsService _windowsService;

        public CrashWatcherService([Resource("Prefabs/CrashWatcher")] TestableGameObject obj,
            IOptionsService optionsService, IUnityEventService eventService, IWindowsService windowsService,
            ITopNotificationService topNotificationService) : base(obj)
        {
            // Subscribed before the services are stored; OnMemoryWarning uses only static Unity
            // APIs, so it does not depend on those fields.
            Application.lowMemory += OnMemoryWarning;
            _crashWatcher.CrachedLastTime += ApplicationCrashedLastTime;

            _optionsService = optionsService;
            _windowsService = windowsService;
            _topNotificationService = topNotificationService;

            eventService.ApplicationQuit += EventServiceOnApplicationQuit;
            eventService.ApplicationFocus += EventServiceOnApplicationFocus;

            // Must run after _optionsService is assigned, because it reads the persisted flag and
            // may enter the crash path, which uses the options.
            ApplicationStarted();
        }

        public void CheckCrash(bool topNotificationInsteadDialog)
        {
            if (!CrashedLastTime) return;

            // Equal radii mean no reduction happened (standalone, non-powerful device, or radius
            // already at the floor of 2), so nothing is shown, but the flag is still reset below.
            if (StartLookRadius != FinalLookRadius)
            {
                if (topNotificationInsteadDialog)
                {
                    _topNotificationService.ShowNotification(
                        string.Format(Messages.ReducingChunkLoadRadius, StartLookRadius, FinalLookRadius), TopNotificationSource.None,
                        null, true, true, true, false, "", NotificationLevel.Critical);
                }
                else
                {
                    // The handler removes itself on close, so each dialog shown gets exactly one
                    // result.
                    _windowsService.ThreeButtonsDialogWindowController.Closed +=
                        ApplicationCrashedLastTimeDialogWindowOnClosed;
                    _windowsService.ThreeButtonsDialogWindowController.ShowApplicationCrashedLastTimeDialog(
                        StartLookRadius, FinalLookRadius);
                }
            }

            // Runs right after the dialog is opened rather than after it closes, so a second
            // CheckCrash call in the meantime returns early instead of opening another dialog.
            ResetCrashFlag();
        }

        public void ResetCrashFlag()
        {
            CrashedLastTime = false;
        }

        private void ApplicationCrashedLastTime()
        {
            if (!DeviceInfo.IsWindowsEditor)
            {
                SLogger.LogError(SLogger.LogComponents.Errors,"Crash Watcher Service - ApplicationCrashedLastTime! ");
            }

            CrashedLastTime = true;
            DontShowRateUs = true;

            // Both radii start from the saved value, e.g. 5 and 5, so early returns below leave
            // them equal.
            StartLookRadius = FinalLookRadius = _optionsService.Options.ChunkletLookRadius;

            // Standalone builds record the crash but skip the radius change and the analytics
            // event.
            if (DeviceInfo.IsStandalone) return;
            if (DeviceInfo.IsPowerfulDevice) DecrementChunkletLookRadius();

            // Re-read after the possible decrement; e.g. a saved radius of 5 on a powerful device
            // gives Start 5 and Final 4, while 2 stays 2.
            FinalLookRadius = _optionsService.Options.ChunkletLookRadius;

            string eventName = "ApplicationCrashedLastTime";
            var eventParameters = new Dictionary<string, string>
            {
                {"DeviceModel", SystemInfo.deviceModel},
                {"OSversion", SystemInfo.operatingSystem},
                {"SystemMemory", SystemInfo.systemMemorySize.ToString()},
            };
            AnalyticsWrapper.LogEventWithParameters(eventName, eventParameters);
        }

        private void ApplicationCrashedLastTimeDialogWindowOnClosed(WindowButtonType windowButtonType)
        {
            // Cleared on close as well, covering any path where the dialog is closed without
            // CheckCrash's own reset.
            ResetCrashFlag();
            _windowsService.ThreeButtonsDialogWindowController.Closed -=
                ApplicationCrashedLastTimeDialogWindowOnClosed;

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    OnCrashDialogClosed(CheckCrashDialogResult.ChangeViewDistance);
                    break;
                case WindowButtonType.Negative:
                    OnCrashDialogClosed(CheckCrashDialogResult.Reconnect);
                    break;
                case WindowButtonType.Neutral:
                    OnCrashDialogClosed(CheckCrashDialogResult.NoAction);
                    break;
                default:
                    // Only the three dialog buttons are expected; any other value throws instead
                    // of silently raising no result.
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
            }
        }

        private void EventServiceOnApplicationQuit()
        {
            SLogger.Log(SLogger.LogComponents.IO,() => "OnApplicationQuit");
            SLogger.Log(SLogger.LogComponents.Errors,()=> $"Crash Watcher Service - ApplicationEnterBackground 1! {_optionsService.Options.ApplicationIsStarted.ToString()}");
            // Clearing and saving the flag on a normal quit is what keeps the next launch from
            // being treated as a crash.
            _optionsService.SetApplicationIsStarted(false);
            _optionsService.Save();
            SLogger.Log(SLogger.LogComponents.Errors,()=> $"Crash Watcher Service - ApplicationEnterBackground 2! {_optionsService.Options.ApplicationIsStarted.ToString()}");
        }

        private void OnMemoryWarning()
        {
            // Unsubscribes on the first warning, so later warnings in the same session are neither
            // logged nor cause another collection.
            Application.lowMemory -= OnMemoryWarning;

            string eventName = "MemoryWarning";
            var eventParameters = new Dictionary<string, string>
            {
                {"DeviceModel", SystemInfo.deviceModel},
                {"OSversion", SystemInfo.operatingSystem},
                {"UnusedMemory", UnityEngine.Profiling.Profiler.GetTotalUnusedReservedMemoryLong().ToString()},
                {"AllocatedMemory", UnityEngine.Profiling.Profiler.GetTotalAllocatedMemoryLong().ToString()},
                {"ReservedMemory", UnityEngine.Profiling.Profiler.GetTotalReservedMemoryLong().ToString()},
                {"SystemMemory", SystemInfo.systemMemorySize.ToString()}
            };
            AnalyticsWrapper.LogEventWithParameters(eventName, eventParameters);

#pragma warning disable
            GC.Collect();
#pragma warning restore
            Resources.UnloadUnusedAssets();
        }

        public void EventServiceOnApplicationFocus(bool focusStatus)
        {
            SLogger.Log(SLogger.LogComponents.IO,()=> "OnApplicationFocus: " + focusStatus.ToString());
            // Losing focus clears the flag, so an app killed while in the background is not
            // counted as a crash; regaining focus sets it again.
            _optionsService.SetApplicationIsStarted(focusStatus);
            _optionsService.Save();
        }

        protected virtual void OnCrashDialogClosed(CheckCrashDialogResult result)
        {
            CrashDialogClosed?.Invoke(result);
        }

        private void ApplicationStarted()
        {
            SLogger.Log(SLogger.LogComponents.IO,() => "ApplicationStarted");

            SLogger.Log(SLogger.LogComponents.Errors, () =>
                $"Crash Watcher Service - ApplicationStarted 1! {_optionsService.Options.ApplicationIsStarted.ToString()}");
            // The flag is still true only if the last session never reached the quit or focus-loss
            // handlers, which is taken as a crash.
            if (_optionsService.Options.ApplicationIsStarted) ApplicationCrashedLastTime();
            // Set and saved immediately, so a crash during this session is seen at the next
            // launch.
            _optionsService.SetApplicationIsStarted(true);
            _optionsService.Save();
            SLogger.Log(SLogger.LogComponents.Errors,
                () =>
                    $"Crash Watcher Service - ApplicationStarted 2! {_optionsService.Options.ApplicationIsStarted.ToString()}");
        }

        private void DecrementChunkletLookRadius()
        {
            // Radius 2 is the floor; at 2 or below nothing is written and FinalLookRadius stays
            // equal to StartLookRadius.
            if (_optionsService.Options.ChunkletLookRadius <= 2) return;
            
            SLogger.Log(SLogger.LogComponents.Errors,
                () =>
                    $"Crash Watcher Service - DecrementChunkletLookRadius! {_optionsService.Options.ApplicationIsStarted.ToString()}");
            _optionsService.SetChunkletLookRadius(_optionsService.Options.ChunkletLookRadius - 1);
            _optionsService.Save();
        }

        /// <summary>
        /// Maps the dialog buttons: Positive gives ChangeViewDistance, Negative gives Reconnect,
        /// Neutral gives NoAction.
        /// </summary>
        public enum CheckCrashDialogResult
        {
            NoAction,
            ChangeViewDistance,
            Reconnect
        }
    }
}
