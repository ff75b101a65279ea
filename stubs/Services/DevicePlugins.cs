// Stand-ins for the device plug-ins that post local notifications (LocalNotification) and read the
// device's region (PreciseLocale). No notification is shown here; the region is this machine's.
using System;
using System.Globalization;

public static class LocalNotification
{
    public static void SendNotification(int id, TimeSpan delay, string title, string message)
    {
    }

    public static void CancelNotification(int id)
    {
    }

    public static void ClearNotifications()
    {
    }
}

public static class PreciseLocale
{
    /// <summary>The two-letter region of this machine's culture (from LANG, e.g. de_DE), or "" if it names none.</summary>
    public static string GetRegion()
    {
        try
        {
            var region = new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
            if (region.Length == 2 && region != "IV")
            {
                return region;
            }
        }
        catch (ArgumentException)
        {
        }
        var lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
        int underscore = lang.IndexOf('_');
        return underscore >= 0 && lang.Length >= underscore + 3 ? lang.Substring(underscore + 1, 2) : string.Empty;
    }
}
