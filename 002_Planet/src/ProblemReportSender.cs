using System;
using System.IO;
using System.Text;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools;
using UnityEngine;

/// <summary>
/// Sends problem reports and bad reviews. There is no report server in this build, so a report
/// is written as a text file under the persistent data path (folder "Reports") and logged to
/// the report log; a report that could not be written counts as not sent.
/// </summary>
public static class ProblemReportSender
{
    private const string ReportsFolder = "Reports";

    /// <summary>
    /// Automatic report raised by the game itself when something went wrong.
    /// </summary>
    public static void SendReportAProblem(string reason)
    {
        Send(ProblemReportType.Auto, null, reason, null);
    }

    /// <summary>
    /// Report written by the player; the email may be empty.
    /// </summary>
    public static void SendReportAProblem(string email, string message, ProblemReportType type)
    {
        Send(type, email, message, null);
    }

    /// <summary>
    /// Feedback after a low rating; returns false when the review could not be sent.
    /// </summary>
    public static bool SendBadReview(string email, string message, int rating)
    {
        return Send(ProblemReportType.Feedback, email, message, rating);
    }

    private static bool Send(ProblemReportType type, string email, string message, int? rating)
    {
        var report = new StringBuilder();
        report.AppendLine("Type: " + type);
        report.AppendLine("Date: " + DateTime.UtcNow.ToString("u"));
        report.AppendLine("Version: " + Constants.ClientVersion + " (" + Constants.ClientBuildNumber + ")");
        report.AppendLine("Device: " + SLogger.DevicePin);
        if (!string.IsNullOrEmpty(email))
            report.AppendLine("Email: " + email);
        if (rating != null)
            report.AppendLine("Rating: " + rating.Value);
        report.AppendLine();
        report.AppendLine(message);

        SLogger.LogToReport(SLogger.LogComponents.GUI, "Problem report [" + type + "]: " + message);

        try
        {
            var folder = Path.Combine(Application.persistentDataPath, ReportsFolder);
            Directory.CreateDirectory(folder);
            var fileName = string.Format("{0:yyyyMMdd-HHmmss-fff}-{1}.txt", DateTime.UtcNow, type);
            File.WriteAllText(Path.Combine(folder, fileName), report.ToString());
            return true;
        }
        catch (Exception exception)
        {
            SLogger.LogException(SLogger.LogComponents.GUI, exception);
            return false;
        }
    }
}
