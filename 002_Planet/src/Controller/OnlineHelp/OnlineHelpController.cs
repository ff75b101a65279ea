/*
 * Builds the online help menu: a map from help button type to link, extended by build type, whose
 * non-empty entries decide which buttons the view enables and how many. A click logs an analytics
 * event, then either opens the problem report window for ReportProblem or opens the mapped link
 * through Application.OpenURL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View;
using Planet.View.MainMenu.OnlineHelpView;
using Planet.View.Factory;
using UnityEngine;

namespace Planet.Controller.OnlineHelp
{
    public class OnlineHelpController : OffsettableViewController, IOnlineHelpController
    {
        private const string PrivacyPolicyLink = "http://studio.example/privacy_policy.html";

        /// <summary>
        /// Entries with an empty link stay in the map but their buttons are not enabled, as with
        /// Wiki and Support.
        /// </summary>
        private readonly Dictionary<HelpType, string> _buttonsActions = new Dictionary<HelpType, string>()
        {
            { HelpType.Wiki, "" },
            {HelpType.Videos, "https://www.youtube.com/channel/EXAMPLE_CHANNEL/videos"},
            { HelpType.Support, ""},

            { HelpType.RateUs, "market://details?id=com.example.game&reviewId=0"},
            {HelpType.More, "market://search?q=pub:Example Studio"},
        };

        private readonly IViewControllerFactory _viewControllerFactory;

        public OnlineHelpController(IViewStack viewStack, IOnlineHelpView view, IViewControllerFactory viewControllerFactory, IAdsToolsController adsToolsController) : base(viewStack, adsToolsController, view)
        {
            _viewControllerFactory = viewControllerFactory;

            view.ButtonClicked += ViewOnButtonClicked;

            // Survival-only and creative-only builds add just Updates, pointing at the privacy
            // policy; other builds add forum, web site, updates and two social pages.
            if (Constants.IsSurvivalOnlyBuild || Constants.IsCreativeOnlyBuild)
            {
                _buttonsActions.Add(HelpType.Updates, PrivacyPolicyLink);
            }
            else
            {
                _buttonsActions.Add(HelpType.Forum, Constants.Support.ForumUrl);
                _buttonsActions.Add(HelpType.WebSite, "http://www.studio.example/");
                _buttonsActions.Add(HelpType.Updates, string.IsNullOrEmpty(PrivacyPolicyLink) ? "" : PrivacyPolicyLink);
                _buttonsActions.Add(HelpType.Facebook, "https://www.facebook.com/example.studio/");
                _buttonsActions.Add(HelpType.Twitter, "https://twitter.com/ExampleStudio");
            }

            // HelpType is combined as flags: each key with a non-empty link is ORed in, so links
            // on Videos and RateUs alone would give Videos | RateUs, and the count passed with it
            // is the number of such keys.
            HelpType enabled = HelpType.None;
            foreach (var keyValuePair in _buttonsActions)
            {
                if (!string.IsNullOrEmpty(keyValuePair.Value))
                {
                    enabled |= keyValuePair.Key;
                }
            }

            view.Initialize(enabled, _buttonsActions.Values.Count(b => !string.IsNullOrEmpty(b)));
        }

        private void ViewOnButtonClicked(HelpType type)
        {
            const string eventName = "OnlineHelpView";

            var parameters = new Dictionary<string, string>
            {
                {"button", type.ToString()}
            };

            AnalyticsWrapper.LogEventWithParameters(eventName, parameters);

            // ReportProblem has no map entry, so it is handled before the lookup; the dictionary
            // indexer would throw for a missing key.
            if (type == HelpType.ReportProblem)
            {
                var controller = _viewControllerFactory.CreateReportProblemWindowController();
                controller.ShowProblemReport(null);
                return;
            }
            Application.OpenURL(_buttonsActions[type]);

        }
    }
}
