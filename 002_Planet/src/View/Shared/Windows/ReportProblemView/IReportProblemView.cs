/*
 * Input window for reporting a problem, whose Closed event carries the button type and two
 * strings. One SetParameters overload takes only the email label, the initial email and an
 * optional message; the other also takes the title and button texts.
 */
using System;
using Planet.View.Shared.Windows.InputWindow;
using Planet.Enums.View;

namespace Planet.View.Shared.Windows.ReportProblemView
{
    public interface IReportProblemView : IInputWindowView
    {
        event Action<WindowButtonType, string, string> Closed;

        void SetParameters(string emailLabelString, string initialEmail, string initialMessage = null);
        void SetParameters(string windowName, string message, string emailLabel, string initialEmail, string positiveButton, string negativeButton);
    }
}
