/*
 * Runs the rate-the-game flow at game start and ends by calling the caller's continuation. RateUs
 * counts started games and decides whether to show the rating dialog. Each window's Closed handler
 * unsubscribes itself, then either opens the next window and subscribes the next handler or
 * finishes through RateUsNextAction. A rating above 3 leads to a store review prompt; a lower one
 * leads to a feedback form sent through ProblemReportSender. The continuation, the rating and a
 * saved form model are kept in fields between these callbacks.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Controller.Shared.Windows.MessageWindow;
using Planet.Enums.View;
using Planet.Model.View.Windows;
using Planet.Service.CrashWatcher;
using Planet.Service.Mail;
using Planet.Service.Options;
using Planet.Service.ModalWindowsService;
using Planet.Tools;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Rate
{
    public class RateService : IRateService
    {
        private readonly ICrashWatcherService _crashWatcherService;
        private readonly IGenericFactory<IMailService> _mailServiceFactory;
        private readonly IOptionsService _optionsService;
        private readonly IWindowsService _windowsService;

        private IMailService _mailService;
        /// <summary>
        /// Holds the feedback form between a failed send and the failure message closing, so the
        /// form can be reopened with the user's text.
        /// </summary>
        private IMultipleInputWindowViewModel _multipleInputWindowModel;
        /// <summary>
        /// The continuation passed to RateUs; every path through the dialogs ends by running it
        /// once through RateUsNextAction.
        /// </summary>
        private Action _rateUsNextAction;
        /// <summary>
        /// The 1–3 star rating, kept from RateUsOnClosed until the feedback is sent.
        /// </summary>
        private int _ratingValue;
        private bool _dontShowRateUs;

        public bool SkipShowingRateUsOnce
        {
            // Reading the flag clears it, so a skip request holds for one check only.
            private get
            {
                var value = _dontShowRateUs;
                _dontShowRateUs = false;

                return value;
            }
            set { _dontShowRateUs = value; }
        }

        private IMailService MailService
        {
            // The mail service is created on first use and then reused.
            get { return _mailService ?? (_mailService = _mailServiceFactory.Create()); }
        }

        public RateService(
            IOptionsService optionsService,
            IWindowsService windowsService,
            ICrashWatcherService crashWatcherService,
            IGenericFactory<IMailService> mailServiceFactory)
        {
            _windowsService = windowsService;
            _crashWatcherService = crashWatcherService;
            _mailServiceFactory = mailServiceFactory;
            _optionsService = optionsService;
        }

        public void RateUs(Action nextAction)
        {
            _rateUsNextAction = nextAction;

            // The counter is raised first so that both checks below see this game. For example,
            // with a period of 10 and 9 games started, the count becomes 10 and the code moves on
            // to the next check.
            _optionsService.SetGamesStarted(_optionsService.Options.GamesStarted + 1);
            
            if (_optionsService.Options.IsRated || _optionsService.Options.GamesStarted < _optionsService.Options.RateUsPeriod)
            {
                RateUsNextAction();
                return;
            }
            
            // Because || short-circuits, SkipShowingRateUsOnce is read, and so cleared, only when
            // the crash watcher allows the dialog.
            if (_crashWatcherService.DontShowRateUs || SkipShowingRateUsOnce || _optionsService.Options.GamesStartedAfterDeath < 2)
            {
                // Undoes the increment, so a suppressed game does not count toward the period.
                _optionsService.SetGamesStarted(_optionsService.Options.GamesStarted - 1);
                RateUsNextAction();
                return;
            }
            
            // Resets the count, so the period is counted again from zero after the dialog is
            // shown.
            _optionsService.SetGamesStarted(0);
            _windowsService.RateUsWindowController.ShowRateUsDialog();
            _windowsService.RateUsWindowController.Closed += RateUsOnClosed;
        }

        private void BadReviewOnClosed(WindowButtonType windowButtonType, IMultipleInputWindowViewModel model)
        {
            // The input window is reused, so the handler is removed before any path that may
            // subscribe it again.
            _windowsService.BadReviewInputWindowController.Closed -= BadReviewOnClosed;
            if (windowButtonType == WindowButtonType.Positive)
            {
                var first = model.FirstInputText.Trim();
                var second = model.SecondInputText.Trim();
                var errors = MultipleInputWindowController.Errors.Ok;
                // The email is optional: only a non-empty text that fails the check is flagged.
                // The second field is required.
                if (!MailService.CheckEmail(first) && !string.IsNullOrEmpty(first))
                {
                    errors |= MultipleInputWindowController.Errors.First;
                }
                if (string.IsNullOrEmpty(second))
                {
                    errors |= MultipleInputWindowController.Errors.Second;
                }

                if (errors == MultipleInputWindowController.Errors.Ok)
                {
                    if (ProblemReportSender.SendBadReview(first, second, _ratingValue))
                    {
                        _windowsService.FancyMessageWindowController.ShowBadReviewSentMessage();
                        _windowsService.FancyMessageWindowController.Closed += RateUsMessageWindowControllerOnClosed;
                    }
                    else
                    {
                        // Keeps the entered text but clears the error flags, so the form reopens
                        // unmarked after the failure message closes.
                        model.Initialize(first, second, null, MultipleInputWindowController.Errors.Ok);
                        _multipleInputWindowModel = model;
                        _windowsService.FancyMessageWindowController.ShowSendEmailFailedMessage();
                        _windowsService.FancyMessageWindowController.Closed += SendBadFeedbackMailErrorWindowControllerOnClosed;
                    }

                    AnalyticsWrapper.LogEventWithParameters("NegativeReviewClosed", new Dictionary<string, string>
                    {
                        {"Button", windowButtonType.ToString()}, {
                                "EmailEntered ", MailService.CheckEmail(first).ToString().ToLower()
                        }
                    });
                }
                else
                {
                    // Shows the form again with the flagged fields marked. The continuation waits
                    // until the form is submitted without errors or dismissed.
                    model.Initialize(first, second, null, errors);
                    _windowsService.BadReviewInputWindowController.ShowInput(model);
                    _windowsService.BadReviewInputWindowController.Closed += BadReviewOnClosed;
                }
            }
            else
            {
                AnalyticsWrapper.LogEventWithParameters("NegativeReviewClosed", new Dictionary<string, string>
                {
                    {"Button", windowButtonType.ToString()}, {"EmailEntered ", "false"}
                });
                RateUsNextAction();
            }
        }

        private void GoodReviewOnClosed(WindowButtonType buttonType)
        {
            // Removes this handler before any branch, so a later use of the dialog does not call
            // it again.
            _windowsService.GoodReviewDialogWindowController.Closed -= GoodReviewOnClosed;
            switch (buttonType)
            {
                case WindowButtonType.Positive:
                    Application.OpenURL("market://details?id=YOUR_PACKAGE_ID&reviewId=0");
                    _windowsService.FancyMessageWindowController.ShowThanksForGoodReviewMessage();
                    _windowsService.FancyMessageWindowController.Closed += RateUsMessageWindowControllerOnClosed;
                    break;
                case WindowButtonType.Neutral:
                case WindowButtonType.Negative:
                    RateUsNextAction();
                    break;
                default:
                    // Button types other than the three handled here are rejected.
                    throw new ArgumentOutOfRangeException("buttonType");
            }
        }

        private void RateUsMessageWindowControllerOnClosed()
        {
            // The message window is shared with the bad-review path, so this handler must come off
            // before the continuation runs.
            _windowsService.FancyMessageWindowController.Closed -= RateUsMessageWindowControllerOnClosed;
            
            RateUsNextAction();
        }

        private void RateUsOnClosed(WindowButtonType buttonType, int rating)
        {
            // Removes the handler before any branch, so a later use of the rating window does not
            // call it again.
            _windowsService.RateUsWindowController.Closed -= RateUsOnClosed;
            
            // A rating of 0 with the positive button counts as no rating and goes to the else
            // branch.
            if (buttonType == WindowButtonType.Positive && rating != 0)
            {
                AnalyticsWrapper.LogEventWithParameters("RateUs", new Dictionary<string, string>
                {
                    {"rating", rating.ToString()}
                });
                // Any real rating marks the game as rated, so later RateUs calls skip the dialog
                // whichever review path follows.
                _optionsService.SetIsRated(true);
                // For example, 4 or 5 stars open the store-review dialog, and 1 to 3 stars open
                // the feedback form.
                if (rating > 3)
                {
                    _windowsService.GoodReviewDialogWindowController.ShowDialog();
                    _windowsService.GoodReviewDialogWindowController.Closed += GoodReviewOnClosed;
                }
                else
                {
                    _ratingValue = rating;
                    // A null model opens the form without prefilled text.
                    _windowsService.BadReviewInputWindowController.ShowInput(null);
                    _windowsService.BadReviewInputWindowController.Closed += BadReviewOnClosed;
                }
            }
            else
            {
                // Dismissing the dialog or giving no rating sets the period to 10, so the dialog
                // can return once that many games have been counted again.
                _optionsService.SetRateUsPeriod(10);
                RateUsNextAction();
            }
        }

        private void SendBadFeedbackMailErrorWindowControllerOnClosed()
        {
            _windowsService.FancyMessageWindowController.Closed -= SendBadFeedbackMailErrorWindowControllerOnClosed;

            _windowsService.BadReviewInputWindowController.ShowInput(_multipleInputWindowModel);
            _windowsService.BadReviewInputWindowController.Closed += BadReviewOnClosed;
            // Cleared after reopening; BadReviewOnClosed receives the model from the window and
            // saves it again if sending fails.
            _multipleInputWindowModel = null;
        }

        private void RateUsNextAction()
        {
            // The stored action is run first and then cleared, so a single flow runs it once.
            _rateUsNextAction();
            _rateUsNextAction = null;
        }
    }
}
