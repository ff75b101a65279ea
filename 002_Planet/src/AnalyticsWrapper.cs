/*
 * Forwards analytics events to the cross-scene FlurryAnalytics singleton, but only after
 * StartSession has succeeded. Until then, or if StartSession threw, every log call returns without
 * sending anything. StartSession sets the shared _initialized flag, and it reports its own failure
 * through the logger and a problem report.
 */
using System;
using System.Collections.Generic;
using TORVONO;
using Planet.Tools;

public static class AnalyticsWrapper
{
    private static bool _initialized;

    public static void LogEvent(string eventName)
    {
        if (!_initialized)
        {
            return;
        }
        SLogger.Log(SLogger.LogComponents.Analytics, () => eventName);

        // Event names are sent with an "EventName: " prefix, while the parameter overload passes
        // the name as given.
        SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("EventName: " + eventName);
    }

    public static void LogEventWithParameters(string eventName, string parameterName, object parameterValue)
    {
        // ToString runs before the initialized check, so a null parameterValue throws even when
        // analytics is off.
        LogEventWithParameters(eventName,
            new Dictionary<string, string>
            {
                {
                    parameterName, parameterValue.ToString()
                }
            });
    }

    public static void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
    {
        if (!_initialized)
        {
            return;
        }
        SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters(eventName, parameters);
    }

    public static void StartSession()
    {
        try
        {
            SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.StartSession("FLURRY_API_KEY", "FLURRY_API_KEY");
            _initialized = true;
        }
        catch (Exception e)
        {
            SLogger.LogException(e, false);
            ProblemReportSender.SendReportAProblem(nameof(AnalyticsWrapper) + "." + nameof(StartSession));
        }
    }
}
