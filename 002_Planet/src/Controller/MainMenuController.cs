using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Ads;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Spinner;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Model.View.GameConfiguration;
using Planet.Scripts.Enums.View;
using Planet.Service.Configuration;
using Planet.Service.Localization;
using Planet.Service.TopNotification;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View;
using Planet.View.Game.Shared.ListItem;
using Planet.View.MainMenu.MainMenuView;
using Planet.View.MainMenu.MapSelect.MapSelectListItem;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Controller
{
	/// <summary>
	/// A main menu controller class.
	/// </summary>
	internal class MainMenuController : OffsettableViewController, IMainMenuController
	{
		/// <summary>
		/// Invokes when the close banner button is clicked.
		/// </summary>
		public event Action CloseBannerButtonClicked;

		/// <summary>
		/// Invokes when the escape button is pressed.
		/// </summary>
		public event Action EscapePressed;

		/// <summary>
		/// Invokes when the game configuration mode is selected.
		/// </summary>
		public event Action<GameConfigurationMode> GameConfigurationModeSelected;

		/// <inheritdoc />
		/// <summary>
		/// Invokes when the localization is changed.
		/// </summary>
		public event Action<string> LocalizationChanged;

		/// <summary>
		/// Invokes when the main menu action button is clicked.
		/// </summary>
		public event Action<MainMenuActionType> MainMenuButtonClicked;

		/// <summary>
		/// Invokes when the server is selected.
		/// </summary>
		public event Action SelectServer;

		/// <summary>
		/// Invokes when the view has been shown.
		/// </summary>
		public event Action Shown;

		/// <summary>
		/// Items shrink from full scale at the panel centre down to this minimum as they move away
		/// from it.
		/// </summary>
		private const float MaxItemScale = 1f;
		private const float MinItemScale = 0.9f;

		private readonly IAccount _account;
		private readonly IBackgroundView _backgroundView;
		private readonly IConfigurationService _configurationService;
		private readonly IDelayedStartLauncher _delayedStartLauncher;
		private readonly IModalViewStack _modalViewStack;
		private readonly ILocalizationService _localizationService;
		private readonly IUnityEventService _unityEventService;
		private readonly IMainMenuView _view;
		private readonly ITopNotificationService _topNotificationService;
		private readonly IGenericFactory<IMapSelectListItem> _mapSelectListItemFactory;
		private readonly ISpinnerController _spinnerController;

		/// <summary>
		/// Placeholder width until SetItemsSize reads the real width of the laid-out items.
		/// </summary>
		private int _itemWidth = 100;
		private List<KeyValuePair<GameConfigurationMode, IMapSelectListItem>> _items;
		/// <summary>
		/// Starts true so the first Update pass scales the items even before the panel has been
		/// dragged.
		/// </summary>
		private bool _panelMoved = true;
		private bool _preferSingleplayerMode;
		/// <summary>
		/// Clicks are ignored until a short delay after the menu is shown.
		/// </summary>
		private bool _processClicks;

		/// <summary>
		/// Gets or sets the currently selected item.
		/// </summary>
		public IMapSelectListItem SelectedItem { get; set; }

		/// <summary>
		/// Creates an instance of <see cref="T:Planet.Controller.MainMenuController" /> class.
		/// </summary>
		/// <param name="view">The main menu view instance.</param>
		/// <param name="viewStack">The view stack instance.</param>
		/// <param name="modalViewStack">The modal view stack instance.</param>
		/// <param name="options">The game options.</param>
		/// <param name="localizationService">The localization service instance.</param>
		/// <param name="unityEventService">The unity event service instance.</param>
		/// <param name="backgroundView">The background view instance.</param>
		/// <param name="configurationService">The configuration service instance.</param>
		/// <param name="adsToolsController">The ads tools controller instance.</param>
		/// <param name="delayedStartLauncher">The delayed start launcher instance</param>
		/// <param name="mapSelectListItemFactory">The map select list item's factory instance.</param>
		/// <param name="account">The account model.</param>
		/// <param name="spinnerController">The spinner controller.</param>
		public MainMenuController(IMainMenuView view, IViewStack viewStack, IModalViewStack modalViewStack,
			IOptions options,
			ILocalizationService localizationService, IUnityEventService unityEventService,
			IBackgroundView backgroundView, IConfigurationService configurationService,
			IAdsToolsController adsToolsController, IDelayedStartLauncher delayedStartLauncher,
			IGenericFactory<IMapSelectListItem> mapSelectListItemFactory, IAccount account,
			ISpinnerController spinnerController)
			: base(viewStack, adsToolsController, view)
		{
			_view = view;
			_modalViewStack = modalViewStack;

			_view.ButtonClicked += ViewOnButtonClicked;
			_view.LocalizationChanged += ViewOnLocalizationChanged;

			_backgroundView = backgroundView;
			_delayedStartLauncher = delayedStartLauncher;
			_account = account;
			_spinnerController = spinnerController;
			_localizationService = localizationService;
			_unityEventService = unityEventService;

			_view.Initialize(_localizationService.SupportedLocalizations,
				LocalizationService.GetSystemLanguage(options.CurrentLanguage));

			// Players who bought ad removal never get the close-banner click forwarded.
			if (!_account.RemoveAdsPurchased)
				AdsToolsController.Clicked += AdsToolsControllerOnClicked;

			_mapSelectListItemFactory = mapSelectListItemFactory;

			_view.Ready += ViewOnReady;
			_view.Change += ViewOnChange;

			var viewListPanel = _view.List.panel;
			viewListPanel.onClipMove += ViewListPanelOnClipMove;

			_configurationService = configurationService;
			// Builds the carousel items once; later calls return early because the item list
			// already exists.
			SetConfiguration();

			_configurationService.ImagesUpdated += ConfigurationServiceOnImagesUpdated;

			_account.Updated += AccountOnUpdated;
		}

		/// <param name="nonStackable">
		/// If <c>true</c>, than the view won't be added to the stack.
		/// If <c>false</c>, than the view will be added to the stack.
		/// </param>
		public override void ShowView(bool nonStackable)
		{
			// Showing an already visible menu would subscribe to Update twice and re-run the
			// selection logic.
			if (_view.IsShown)
				return;

			base.ShowView(nonStackable);

			AdsToolsController.SetAllowedAdsTypes(AdsType.All);
			_configurationService.ResetSkipMainMenu();
			_view.UpdateCoins(_account.Coins);
			_spinnerController.Close(SpinnerPriority.None);
			_backgroundView.Show(false);
			MapSelectShowView();
			OnShown();

			if (!DeviceInfo.IsDebugBuild)
				return;

			// Debug builds only: the version label shows the client version, commit hash, ads
			// config id and server.
			_view.VersionLabel.ambigiousFont = Resources.Load("Fonts/TTF/Arial");
			_view.VersionLabel.text =
				$@"{Constants.ClientVersion} [99ff00]{Tools.Tools.GetCommitHash()} {{{Constants.AdsConfigId
				}}} [{_configurationService.Server}]";

			// Only on device builds is the label centred; in the editor it keeps its default
			// alignment.
			if (Application.platform != RuntimePlatform.OSXEditor
				&& Application.platform != RuntimePlatform.WindowsEditor)
				_view.VersionLabel.alignment = NGUIText.Alignment.Center;

			_view.VersionLabel.supportEncoding = true;
		}

		/// <summary>
		/// Clears cached resources.
		/// </summary>
		public void Clear()
		{
			ViewStack.Clear();
			_modalViewStack.Clear();
			_backgroundView.Close();
			MapSelectClear();
		}

		/// <summary>
		/// Closes all view for changing the server.
		/// </summary>
		public void CloseToChangeServer()
		{
			// Order matters: the banner and its background are removed before the views close, and
			// the stacks are cleared before the server selection is raised.
			SLogger.Log(SLogger.LogComponents.Network, () => "MainMenuController - CloseToChangeServer");

			AdsToolsController.HideBanner();
			AdsToolsController.SetBackgroundSize(0, OffsetDirection.None);
			Close();
			Clear();

			OnSelectServer();
		}

		/// <summary>
		/// Fades the background.
		/// </summary>
		public void FadeBackground()
		{
			_backgroundView.SetFadeSpriteState(true, 0.6f);
		}

		/// <summary>
		/// Resets the friendship button notification state.
		/// </summary>
		/// <param name="state"></param>
		public void SetFriendshipButtonNotificationState(bool state)
		{
			// The flag is passed on to the view as given.
			_view.SetFriendshipButtonNotificationState(state);
		}

		/// <summary>
		/// Sets the default mode to singleplayer one.
		/// </summary>
		public void SetPreferSingleplayerMode(bool preferSingleplayerMode)
		{
			_preferSingleplayerMode = preferSingleplayerMode;
		}

		/// <inheritdoc />
		/// <summary>
		/// Updates the important info.
		/// </summary>
		public void Update()
		{
			_view.UpdateInfo();
		}
		
		/// <param name="forcibly">
		/// If <c>true</c>, than the controller will be force-closed without calling
		/// the <see cref="M:Planet.Controller.MainMenuController.OnClosed" /> event.<br />
		/// If <c>false</c>, then the controller will be closed normally.
		/// </param>
		public override void Close(bool forcibly = false)
		{
			_unityEventService.Update -= UnityEventServiceOnUpdate;

			base.Close(forcibly);
		}

		private void AccountOnUpdated()
		{
			_view.UpdateCoins(_account.Coins);
		}

		private void AdsToolsControllerOnClicked()
		{
			CloseBannerButtonClicked?.Invoke();
		}

		private void ConfigurationServiceOnImagesUpdated()
		{
			// Items are paired with their modes, so each image is refreshed from the mode it was
			// built from.
			foreach (var mapSelectListItemPair in _items)
				mapSelectListItemPair.Value.UpdateImage(mapSelectListItemPair.Key.Image.Texture);
		}
		
		private void GameConfigurationModeItemOnClicked(IListItem listItem)
		{
			// Blocks taps that land during the delay right after the menu appears.
			if (!_processClicks)
				return;

			var item = (IMapSelectListItem) listItem;
			SelectedItem = item;
			_view.CenterOnChild(SelectedItem);
			OnGameConfigurationModeSelected(SelectedItem.GetValue<GameConfigurationMode>());
		}

		private void UnityEventServiceOnUpdate()
		{
			// Rescaling runs only on frames after the panel clip moved, not on every Update.
			if (!_panelMoved)
				return;

			var panelTransform = _view.List.panel.cachedTransform;

			var corners = _view.List.panel.worldCorners;
			var panelWorldCenter = (corners[2] + corners[0]) * 0.5f;
			var panelLocalCenter = panelTransform.InverseTransformPoint(panelWorldCenter);

			// Items farther than this from the centre get the minimum scale; with width 100 this
			// is 100 * 0.1 = 10 pixels.
			var maxDistance = _itemWidth * (MaxItemScale - MinItemScale);

			foreach (var item in _items)
			{
				var distance =
					Tools.NGUIExtensions.NGUIExtensions.ToNGUIPixels(
						MathU.Abs(
							panelTransform.InverseTransformPoint(
								item.Value.GetPosition()).x - panelLocalCenter.x));

				var scale = default(float);

				if (distance > maxDistance)
					scale = MinItemScale;
				else
				{
					// Linear falloff: at a distance of 5 pixels with width 100 the scale is 1 -
					// 5/100 = 0.95.
					scale = 1f - distance / _itemWidth;

					// Values within 0.005 of full size snap to exactly 1 so the centred item does
					// not jitter.
					if (scale > 1f)
						scale = 1f;
					else if (scale > 0.995f)
						scale = 1f;

					// Any item inside the central band becomes the selection; if several qualify,
					// the last one in the list wins.
					SelectedItem = item.Value;
				}

				item.Value.SetLocalScale(scale);
			}

			_panelMoved = false;
		}

		private void ViewOnButtonClicked(MainMenuActionType mainMenuActionType)
		{
			var analyticsAction = "MainMenuView";
			var analyticsParameters = new Dictionary<string, string>
			{
				{"button", mainMenuActionType.ToString()}
			};
			AnalyticsWrapper.LogEventWithParameters(analyticsAction, analyticsParameters);
			OnMainMenuButtonClicked(mainMenuActionType);
		}

		private void ViewOnChange(int height)
		{
			// The height changed, so items are resized and laid out again, then the selection is
			// re-centred.
			SetItemsSize(height);
			_view.CenterOnChild(SelectedItem);
		}

		private void ViewOnLocalizationChanged(string localization)
		{
			OnLocalizationChanged(localization);
			// Listeners are notified before the localization service switches language.
			_localizationService.ChangeLocalization(localization);
		}

		private void ViewOnReady()
		{
			// Runs once: the handler unsubscribes itself before sizing the items from the panel
			// height.
			_view.Ready -= ViewOnReady;

			SetItemsSize((int) _view.List.panel.GetViewSize().y);
		}

		protected virtual void OnLocalizationChanged(string localization)
		{
			LocalizationChanged?.Invoke(localization);
		}

		private void MapSelectClear()
		{
			SelectedItem = null;
		}

		private void MapSelectShowView()
		{
			_processClicks = false;
			// Clicks are re-enabled 300 ms after showing, so a tap carried over from the previous
			// screen is not taken as a mode pick.
			_delayedStartLauncher.PerformAction(() => { _processClicks = true; }, 300L, true);

			// Close unsubscribes this handler, keeping showing and closing paired.
			_unityEventService.Update += UnityEventServiceOnUpdate;

			foreach (var item in _items)
				item.Value.SetLocalScale(MinItemScale);

			if (SelectedItem == null)
			{
				// Falls back to the first item if the last played mode is no longer in the list.
				// This throws if the list is empty.
				var selected = _items.FirstOrDefault(i => i.Key.Id == _configurationService.LastPlayedMode.Id).Value ??
				               _items[0].Value;
				SelectedItem = selected;

				// The singleplayer preference overrides the last played mode; it falls back to the
				// first item if no singleplayer survival mode exists.
				if (_preferSingleplayerMode && !SelectedItem.GetValue<GameConfigurationMode>().IsSingleplayer)
				{
					var singleplayer =
						_items.FirstOrDefault(
							i => i.Key.Type == GlobalGameType.SingleplayerSurvival).Value;

					SelectedItem = singleplayer != null ? singleplayer : _items.First().Value;
				}

				if (SelectedItem == null)
					return;
			}

			SelectedItem.SetLocalScale(MaxItemScale);

			// A local copy is captured so the delayed centring uses this item even if SelectedItem
			// changes before it runs.
			var selectedCopy = SelectedItem;
			// Centring is delayed so the list has been laid out before it moves.
			_delayedStartLauncher.PerformAction(() => { _view.CenterOnChild(selectedCopy); }, 1L, true);
		}

		private void OnGameConfigurationModeSelected(GameConfigurationMode mode)
		{
			GameConfigurationModeSelected?.Invoke(mode);
		}

		private void OnMainMenuButtonClicked(MainMenuActionType mainMenuActionType)
		{
			MainMenuButtonClicked?.Invoke(mainMenuActionType);
		}

		private void OnSelectServer()
		{
			SelectServer?.Invoke();
		}

		private void SetConfiguration()
		{
			var configuration = _configurationService.Configuration;

			if (_items != null)
				return;

			var viewItemsContainer = new UnityTransform(_view.Items.gameObject);

			_items = new List<KeyValuePair<GameConfigurationMode, IMapSelectListItem>>(configuration.Modes.Count);

			IMapSelectListItem itemBefore = null;

			foreach (var mode in configuration.Modes)
			{
				var mapSelectListItem = _mapSelectListItemFactory.Create();
				mapSelectListItem.Initialize(viewItemsContainer, mode, _view.List);
				mapSelectListItem.SetAfter(SetAfterDirection.Right, itemBefore, mapSelectListItem.Width);
				mapSelectListItem.Clicked += GameConfigurationModeItemOnClicked;
				_items.Add(new KeyValuePair<GameConfigurationMode, IMapSelectListItem>(mode, mapSelectListItem));
				itemBefore = mapSelectListItem;
				mapSelectListItem.SetLocalScale(MinItemScale);
			}

			// The view gets the list position of the last played mode as its starting index.
			_view.Initialize(configuration.Modes, _configurationService.LastPlayedMode.Index);
		}

		private void SetItemsSize(int height)
		{
			IMapSelectListItem itemBefore = null;

			foreach (var item in _items)
			{
				var i = item.Value;
				i.SetHeight(height);
				// The item is moved down by half its height, then chained to the right of the
				// previous item.
				i.SetLocalPosition(0, -i.Height * 0.5f);
				i.SetAfter(SetAfterDirection.Right, itemBefore, i.Width);
				itemBefore = i;
			}

			// The scale falloff uses the width of the last item; with no items the old width is
			// kept.
			if (itemBefore != null)
				_itemWidth = itemBefore.Width;
		}

		private void ViewListPanelOnClipMove(UIPanel panel)
		{
			// Only sets a flag; the rescale itself happens once per frame in the Update handler.
			_panelMoved = true;
		}

		protected override void OnEscapePressed()
		{
			EscapePressed?.Invoke();
		}

		protected virtual void OnShown()
		{
			Shown?.Invoke();
		}
	}
}
