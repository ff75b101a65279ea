/*
 * Shows the online help menu. Each link button raises ButtonClicked with its own HelpType flag,
 * and the back button goes through the base escape handling instead. Initialize takes a flag set
 * that enables one button per set flag, and it stores a count of button actions that SetOffset
 * later reads to choose the table's vertical padding. The widget is anchored to the UI root at
 * construction and is the only anchor handed back for offsetting. UpdateLocalization fills the
 * labels from the localization resources.
 */
namespace Planet.View.MainMenu.OnlineHelpView
{
    using System;
    using Ads;
    using Planet.Enums;
    using Planet.Enums.View;
    using Service.Localization;
    using Tools.NGUIExtensions;
    using UIRootInheritor;
    using UnityEngine;
    using Zenjector;
    using Zenjector.Impl;
    using Zenjector.Module;

    public class OnlineHelpView : OffsettableView, IOnlineHelpView
    {
        public OnlineHelpView([Resource("Prefabs/View/MainMenu/OnlineHelp", ScenePath = "UIRoot/MainMenu")] TestableGameObject obj, IUIRootInheritor uiRoot, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _widget.SetAnchor(uiRoot.Transform);
            // Each lambda captures a single HelpType value, so a ButtonClicked handler receives
            // exactly one flag and never a combination.
            _facebookButton.Clicked += () => { OnButtonClicked(HelpType.Facebook); };
            _twitterButton.Clicked += () => { OnButtonClicked(HelpType.Twitter); };
            _videosButton.Clicked += () => { OnButtonClicked(HelpType.Videos); };
            _wikiButton.Clicked += () => { OnButtonClicked(HelpType.Wiki); };
            _problemReportButton.Clicked += () => { OnButtonClicked(HelpType.ReportProblem); };
            _forumButton.Clicked += () => { OnButtonClicked(HelpType.Forum); };
            _supportButton.Clicked += () => { OnButtonClicked(HelpType.Support); };
            _updatesButton.Clicked += () => { OnButtonClicked(HelpType.Updates); };
            _webSiteButton.Clicked += () => { OnButtonClicked(HelpType.WebSite); };
            _rateUsButton.Clicked += () => { OnButtonClicked(HelpType.RateUs); };
            _moreButton.Clicked += () => { OnButtonClicked(HelpType.More); };
            // Back does not raise ButtonClicked; it runs the base escape path instead.
            _backButton.Clicked += OnEscapePressed;
        }

        public event Action<HelpType> ButtonClicked;

        public override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            base.SetOffset(offset, offsetDirection);
            Vector2 padding = _table.padding;
            // With a positive offset, the padding depends on the count Initialize stored: 10
            // actions give 6, and 8 or fewer give 8. Zero or a negative offset always gives 6. The
            // count is 0 until Initialize runs, so an earlier call with a positive offset gets 8.
            if (offset > 0)
            {
                padding.y = _buttonsActionsCount > 8 ? 6 : 8;
            }
            else
            {
                padding.y = 6f;
            }

            // Vector2 is a struct, so the edited padding only takes effect once it is assigned
            // back here.
            _table.padding = padding;
        }

        public void Initialize(HelpType type, int buttonsActionsCount)
        {
            // HelpType is tested as a bit set: a button is enabled when its flag is present in
            // type, so passing Wiki | Forum enables just those two buttons. The problem-report and
            // back buttons are not set here and keep whatever enabled state they already had.
            _wikiButton.Enabled = (type & HelpType.Wiki) != 0;
            _facebookButton.Enabled = (type & HelpType.Facebook) != 0;
            _twitterButton.Enabled = (type & HelpType.Twitter) != 0;
            _videosButton.Enabled = (type & HelpType.Videos) != 0;
            _supportButton.Enabled = (type & HelpType.Support) != 0;
            _forumButton.Enabled = (type & HelpType.Forum) != 0;
            _updatesButton.Enabled = (type & HelpType.Updates) != 0;
            _webSiteButton.Enabled = (type & HelpType.WebSite) != 0;
            _rateUsButton.Enabled = (type & HelpType.RateUs) != 0;
            _moreButton.Enabled = (type & HelpType.More) != 0;
            _buttonsActionsCount = buttonsActionsCount;
        }

        protected override System.Collections.Generic.List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            // The same single anchor is returned whatever the offset direction.
            return new System.Collections.Generic.List<OriginalAnchor> { new OriginalAnchor(_widget, true) };
        }

        protected override void UpdateLocalization()
        {
            _label.text = LangResources.OnlineHelp.Name;
            _facebookButton.Label.text = LangResources.OnlineHelp.Facebook;
            _forumButton.Label.text = LangResources.OnlineHelp.Forum;
            _supportButton.Label.text = LangResources.OnlineHelp.Support;
            _twitterButton.Label.text = LangResources.OnlineHelp.Twitter;
            _updatesButton.Label.text = string.IsNullOrEmpty("http://studio.example/privacy_policy.html") ? LangResources.OnlineHelp.Updates : LangResources.OnlineHelp.PrivacyPolicy;
            _videosButton.Label.text = LangResources.OnlineHelp.YouTube;
            _webSiteButton.Label.text = LangResources.OnlineHelp.WebSite;
            _wikiButton.Label.text = LangResources.OnlineHelp.Wiki;
            _problemReportButton.Label.text = LangResources.Messages.ReportTheProblem;
            _moreButton.Label.text = LangResources.MainMenu.More;
            _rateUsButton.Label.text = LangResources.MainMenu.Rate;
        }

        private void OnButtonClicked(HelpType type)
        {
            ButtonClicked?.Invoke(type);
        }

        [Specify("BackButton")]
        private UIButtonAdv _backButton;

        [Specify("Items/Container/Facebook")]
        private UIButtonAdv _facebookButton;

        [Specify("Items/Container/Forum")]
        private UIButtonAdv _forumButton;

        [Specify("TopStrip/Label")]
        private UILabel _label;

        [Specify("Items/Container/More")]
        private UIButtonAdv _moreButton;

        [Specify("Items/Container/ProblemReport")]
        private UIButtonAdv _problemReportButton;

        [Specify("Items/Container/RateUs")]
        private UIButtonAdv _rateUsButton;

        [Specify("Items/Container/Support")]
        private UIButtonAdv _supportButton;

        /// <summary>
        /// This is the container that holds the item buttons; SetOffset changes its padding.
        /// </summary>
        [Specify("Items/Container")]
        private UITableAdvanced _table;

        [Specify("Items/Container/Twitter")]
        private UIButtonAdv _twitterButton;

        [Specify("Items/Container/Updates")]
        private UIButtonAdv _updatesButton;

        [Specify("Items/Container/Videos")]
        private UIButtonAdv _videosButton;

        [Specify("Items/Container/WebSite")]
        private UIButtonAdv _webSiteButton;

        [Specify]
        private UIWidget _widget;

        [Specify("Items/Container/Wiki")]
        private UIButtonAdv _wikiButton;

        /// <summary>
        /// Initialize writes this value, and only SetOffset reads it.
        /// </summary>
        private int _buttonsActionsCount;
    }
}
