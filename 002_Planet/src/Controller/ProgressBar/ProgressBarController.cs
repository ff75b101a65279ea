/*
 * Drives a loading screen built on the slider base. ShowView sets up the slides, locks the back
 * button until a delayed action re-enables it, resets progress to zero and picks a slide before
 * the base shows the view. Progress is held in ProgressBarValue and mirrored to the view. The
 * view's cancel click is re-raised as CancelButtonClicked, and the last shown slide is stored
 * through the options service.
 */
using System;
using System.Collections.Generic;

using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Controller.Slider;
using Planet.Service.Configuration;
using Planet.Service.Options;
using Planet.View;
using Planet.View.ProgressBar;

namespace Planet.Controller.ProgressBar
{
    internal class ProgressBarController : SliderController, IProgressBarController
	{

		private readonly IDelayedStartLauncher _delayedStartLauncher;
		private readonly IOptionsService _optionsService;
		private readonly IProgressBarView _view;

		/// <summary>
		/// Routes the base class's slide bookkeeping to the options service's LastShownTip, so the
		/// position lives in options rather than in this controller.
		/// </summary>
		protected override int LastShownSlide
		{
			get { return _optionsService.Options.LastShownTip; }
			set { _optionsService.SetLastShownTip(value); }
		}

		public ProgressBarController(IViewStack viewStack, IAdsToolsController adsToolsController, IProgressBarView view, IOptionsService optionsService, IDelayedStartLauncher delayedStartLauncher, IConfigurationService configurationService) : base(viewStack, adsToolsController, view, configurationService)
		{
			_view = view;
			_view.CancelButtonClicked += ViewOnCancelButtonClicked;
			_optionsService = optionsService;
			_delayedStartLauncher = delayedStartLauncher;
			ShowsCloseAdsButton = false;
		}

		public override void ShowView(bool nonStackable)
		{
			// Under the build constant the list is empty; otherwise it holds only the last global
			// game type read from options.
			var globalGameTypes = Constants.IsYouCraftBuild ? new List<GlobalGameType>() : new List<GlobalGameType> { _optionsService.Options.LastGlobalGameType };
			this.Initialize(globalGameTypes);
			EnableBackButton(false);
			// The back button stays disabled until this delayed action runs, unless
			// EnableBackButton(true) is called earlier, which stops all pending launcher actions,
			// including this one.
			_delayedStartLauncher.PerformAction(() =>
			{
				EnableBackButton(true);
			}, 5000L, true, false);
			// Reset before base.ShowView so the view does not show the value left from a previous
			// run.
			SetProgress(0);
			SetSlide(true);
			base.ShowView(nonStackable);
		}

		public void ChangeProgress(int diff)
		{
			// Applies a relative change with no clamping, e.g. at 40 a diff of 15 sets 55 and a
			// diff of -50 sets -10.
			SetProgress(ProgressBarValue + diff);
		}

		public void EnableBackButton(bool value)
		{
			if (value)
			{
				// Enabling cancels every pending delayed action on the launcher; disabling leaves
				// them in place.
				_delayedStartLauncher.StopAll();
			}
			_view.EnableBackButton(value);
		}

		public void SetGameTypeLabel(string gameModeText)
		{
			_view.GameModeLabel.text = gameModeText;
		}

		public void SetProgress(int value)
		{
			ProgressBarValue = value;
			_view.SetProgress(value);
		}

		public void Show()
		{
			ShowView(true);
		}
		
		private void ViewOnCancelButtonClicked()
		{
			// Copying to a local keeps the null check and the call on the same delegate even if a
			// subscriber leaves in between.
			var handler = CancelButtonClicked;
			if (handler != null)
			{
				handler();
			}
		}
		
		public event Action CancelButtonClicked;
		public int ProgressBarValue { get; set; }
	}
}
