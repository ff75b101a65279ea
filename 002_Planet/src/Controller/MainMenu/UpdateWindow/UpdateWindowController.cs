/*
 * Three-button dialog for client update prompts and server maintenance notices. ShowUpdateInfo
 * stores the urgency and shows Update, Need help and Later in the neutral-button layout;
 * ShowServerMaintenanceInfo sets urgency to None and picks a one-button or default layout by
 * whether a maintenance web site is set. On close it logs an analytics event with the button,
 * urgency and scroll value, lets the base handle the close, then raises Closed with the button and
 * the stored urgency.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.ReportProblemWindow;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.GameConfiguration;
using Planet.View.MainMenu.UpdateWindow;
using Planet.View;
using UnityEngine;

namespace Planet.Controller.MainMenu.UpdateWindow
{
    internal class UpdateWindowController : ThreeButtonsDialogWindowController, IUpdateWindowController
    {
        public event Action<WindowButtonType, ClientUpdateUrgency> Closed;

        private readonly IUpdateWindowView _view;
        /// <summary>
        /// Set by each Show method and read on close; a maintenance notice always reports None.
        /// </summary>
        private ClientUpdateUrgency _clientUpdateUrgency;

        public UpdateWindowController(IViewStack viewStack, IUpdateWindowView view, IModalViewStack modalViewStack, IAdsToolsController adsToolsController) : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
        }

        public void ShowUpdateInfo(ClientUpdateUrgency clientUpdateUrgency, LocalizationCaptions serverUpdateInfo)
        {
            // The message is built in a lambda, so the string is only formatted if the logger
            // calls it.
            Tools.SLogger.Log(Tools.SLogger.LogComponents.GameConfiguration, () => $"ShowUpdateInfo [urgency: {clientUpdateUrgency}; captions: {serverUpdateInfo}");

            _clientUpdateUrgency = clientUpdateUrgency;
            _view.SetConfiguration(Planet.View.Shared.Windows.ThreeButtonDialogWindow.ThreeButtonsDialogWindowView.Configuration.NeutralButton);
            _view.SetParameters(serverUpdateInfo.Top, serverUpdateInfo.Bottom, LangResources.Windows.Update, LangResources.Common.NeedHelp, LangResources.Common.Later);
            ShowView();
        }

        public void ShowServerMaintenanceInfo(LocalizationCaptions serverUpdateInfo)
        {
            Tools.SLogger.Log(Tools.SLogger.LogComponents.GameConfiguration, () => $"ShowUpdateInfo {serverUpdateInfo}");

            _clientUpdateUrgency = ClientUpdateUrgency.None;

            // Without a site, one button labeled PlaySingleplayer is shown with an empty first
            // label; with a site, PlaySingleplayer and VisitForum.
            if (string.IsNullOrEmpty(Constants.Maintenance.WebSite))
            {
                _view.SetConfiguration(Planet.View.Shared.Windows.ThreeButtonDialogWindow.ThreeButtonsDialogWindowView.Configuration.OneButton);
                _view.SetParameters(serverUpdateInfo.Top, serverUpdateInfo.Bottom, string.Empty, LangResources.Windows.PlaySingleplayer);
            }
            else
            {
                _view.SetConfiguration(Planet.View.Shared.Windows.ThreeButtonDialogWindow.ThreeButtonsDialogWindowView.Configuration.Default);
                _view.SetParameters(serverUpdateInfo.Top, serverUpdateInfo.Bottom, LangResources.Windows.PlaySingleplayer, LangResources.Windows.VisitForum);
            }

            ShowView();
        }

        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {
            string button;
            // Fixed English names per button, whichever labels were shown, so a Positive press is
            // logged as "Update" for maintenance notices too.
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    button = "Update";
                    break;
                case WindowButtonType.Negative:
                    button = "Need help?";
                    break;
                case WindowButtonType.Neutral:
                    button = "Later";
                    break;
                default:
                    // Any other button value throws before analytics and before the base close
                    // runs.
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
            }


            const string eventName = "UpdateWindowClosed";
            // ReadingPercentage records the view's scroll bar value at close time, sent as text.
            var parameters = new Dictionary<string, string>
            {
                {"Button", button},
                {"Urgency", _clientUpdateUrgency.ToString()},
                {"ReadingPercentage", _view.ScrollBarValue.ToString()}
            };
            AnalyticsWrapper.LogEventWithParameters(eventName, parameters);

            // The base close runs first, so Closed subscribers see the window already handled.
            base.ViewOnClosed(windowButtonType);
            OnClosed(windowButtonType, _clientUpdateUrgency);
        }

        private void OnClosed(WindowButtonType windowButtonType, ClientUpdateUrgency updateUrgency)
        {
            // A local copy keeps the null check and the call on the same delegate.
            var closed = Closed;
            closed?.Invoke(windowButtonType, updateUrgency);
        }
    }
}
