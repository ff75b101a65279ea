/*
 * Drives the options screen for a prefab loaded from a resource, relaying user actions to
 * listeners through three events while reading current values from IOptions. The constructor
 * builds two lookup tables that the rest of the class works through: one maps each group to its
 * panel and tab button, and one maps each item to its group and widget. Device checks in the
 * constructor and mode checks in SetOptionsSupport then register, remove or disable entries. Show
 * calls Initialize to copy IOptions into the widgets and then opens Profile. Most click handlers
 * raise ClickableOptionsItemClicked and then call Initialize, so a widget only shows a new value
 * if a subscriber changed IOptions during that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Service.Localization;
using Planet.Service.Skin;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.MainMenu.Options.OptionsItem;
using OptionsItem = Planet.View.MainMenu.Options.OptionsItem;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Shared.Options {

	internal class OptionsView : InteractableView, IOptionsView {

		[Specify("BackButton")]
		private UIButtonAdv _backButton;
		[Specify("Background")]
		private UISprite _background;
		[Specify("GroupsButtons/Background/Table")]
		private UIWidget _groupButtons;
		[Specify("GroupsButtons/Background")]
		private UIWidget _groupButtonsObject;
		[Specify("Groups/Label")]
		private UILabel _groupLabel;
		[Specify("Groups")]
		private UISprite _groupsSprite;
		[Specify("Groups/Panel")]
		private UIScrollView _scrollView;
		[Specify("Title/Label")]
		private UILabel _titleLabel;

		/// <summary>
		/// Anchors of the groups sprite as first loaded. HideGroupButtons builds a widened copy
		/// from it, and ShowGroupButtons puts it back unchanged.
		/// </summary>
		private readonly AnchorAdvanced _initialGroupsSpriteAnchors;
		private readonly IOptions _options;
		/// <summary>
		/// Group to (panel, tab button). The ParentalControl group has a null button and RentChunk
		/// is added or removed at run time, so code that walks this table must allow both cases.
		/// </summary>
		private readonly Dictionary<OptionsGroupType, Couple<GameObject, UIButtonAdv>> _optionsGroups;
		/// <summary>
		/// Item to (owning group, widget). HighlightItem and SetOptionsItemState reach an item's
		/// group panel through this table, so any item added here needs its group present in
		/// _optionsGroups whenever it is looked up.
		/// </summary>
		private readonly Dictionary<OptionsItemType, Couple<OptionsGroupType, OptionsItem.OptionsItem>> _optionsItems;
		private readonly ISkinService _skinService;
		/// <summary>
		/// Set by HighlightItem and cleared by HideHighlightsOnItems. It lets a group switch skip
		/// the walk over all items when nothing is highlighted.
		/// </summary>
		private bool _isAnyItemHighlighted;

		[ Specify( "GroupsButtons/Background/Table/ProfileGroupButton" ) ]
		private UIButtonAdv _profileGroupButton;
		[ Specify( "Groups/Panel/ProfileGroup" ) ]
		private GameObject _profileGroup;
		[ Specify( "Groups/Panel/ProfileGroup/ParentalControl", CreateIfMissing = true ) ]
		private StateOptionsItem _parentalControl;
		[ Specify( "Groups/Panel/ProfileGroup/Skin", CreateIfMissing = true ) ]
		private SkinOptionsItem _skin;
		[ Specify( "Groups/Panel/ProfileGroup/Username", CreateIfMissing = true ) ]
		private ValueOptionsItem _username;
		[ Specify( "Groups/Panel/ProfileGroup/EmailAuthPassword", CreateIfMissing = true ) ]
		private ValueOptionsItem _userAuthPassword;
		[ Specify( "Groups/Panel/ProfileGroup/EnableNotifications", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableNotifications;
		[ Specify( "Groups/Panel/ProfileGroup/RestoreDefaults", CreateIfMissing = true ) ]
		private ClickableOptionsItem _restoreDefaults;

		[ Specify( "GroupsButtons/Background/Table/GraphicsAndSoundGroupButton" ) ]
		private UIButtonAdv _graphicsAndSoundGroupButton;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup" ) ]
		private GameObject _graphicsAndSoundGroup;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/EnableSound", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableSound;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/ViewDistance", CreateIfMissing = true ) ]
		private SliderOptionsItem _viewDistance;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/EnableClouds", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableClouds;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/FancyGraphics", CreateIfMissing = true ) ]
		private ValueOptionsItem _fancyGraphics;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/DisableNight", CreateIfMissing = true ) ]
		private ValueOptionsItem _disableNight;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/FieldOfView", CreateIfMissing = true ) ]
		private SliderOptionsItem _fieldOfView;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/EnableFPS", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableFPS;
		[ Specify( "Groups/Panel/GraphicsAndSoundGroup/AverageFPSInterval", CreateIfMissing = true ) ]
		private ValueOptionsItem _averageFPSInterval;

		[ Specify( "GroupsButtons/Background/Table/ControlsGroupButton" ) ]
		private UIButtonAdv _controlsGroupButton;
		[ Specify( "Groups/Panel/ControlsGroup" ) ]
		private GameObject _controlsGroup;
		[ Specify( "Groups/Panel/ControlsGroup/InvertYAxis", CreateIfMissing = true ) ]
		private ValueOptionsItem _invertYAxis;
		[ Specify( "Groups/Panel/ControlsGroup/HorizontalMovement", CreateIfMissing = true ) ]
		private ValueOptionsItem _horizontalMovement;
		[ Specify( "Groups/Panel/ControlsGroup/SplitControls", CreateIfMissing = true ) ]
		private ValueOptionsItem _splitControls;
		[ Specify( "Groups/Panel/ControlsGroup/HideMovePad", CreateIfMissing = true ) ]
		private ValueOptionsItem _hideMovePad;
		[ Specify( "Groups/Panel/ControlsGroup/TutorialEnabled", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableTutorial;

		[ Specify( "GroupsButtons/Background/Table/TexturePackGroupButton" ) ]
		private UIButtonAdv _texturePackGroupButton;
		[ Specify( "Groups/Panel/TexturePackGroup" ) ]
		private GameObject _texturePackGroup;
		[ Specify( "Groups/Panel/TexturePackGroup/Default", CreateIfMissing = true ) ]
		private SelectableOptionsItem _defaultTexture;
		[ Specify( "Groups/Panel/TexturePackGroup/Medieval", CreateIfMissing = true ) ]
		private SelectableOptionsItem _medievalTexture;
		[ Specify( "Groups/Panel/TexturePackGroup/Modern", CreateIfMissing = true ) ]
		private SelectableOptionsItem _modernTexture;
		[ Specify( "Groups/Panel/TexturePackGroup/Technology", CreateIfMissing = true ) ]
		private SelectableOptionsItem _technologyTexture;
		[ Specify( "Groups/Panel/TexturePackGroup/Tron", CreateIfMissing = true ) ]
		private SelectableOptionsItem _tronTexture;

		[ Specify( "GroupsButtons/Background/Table/RentChunkGroupButton" ) ]
		private UIButtonAdv _rentChunkGroupButton;
		[ Specify( "Groups/Panel/RentChunkGroup" ) ]
		private GameObject _rentChunkGroup;
		[ Specify( "Groups/Panel/RentChunkGroup/AutoHideMyChunks", CreateIfMissing = true ) ]
		private NamedValuesSliderOptionsItem<int> _highlightRentedChunks;
		[ Specify( "Groups/Panel/RentChunkGroup/EnableAutoHighlight", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableAutoHighlightMyChunks;

		[ Specify( "Groups/Panel/ParentalControlGroup" ) ]
		private GameObject _parentalControlGroup;
		[ Specify( "Groups/Panel/ParentalControlGroup/EnableChat", CreateIfMissing = true ) ]
		private ValueOptionsItem _enableChat;
		[ Specify( "Groups/Panel/ParentalControlGroup/Password", CreateIfMissing = true ) ]
		private ValueOptionsItem _parentalControlPassword;
		[ Specify( "Groups/Panel/ParentalControlGroup/Email", CreateIfMissing = true ) ]
		private ValueOptionsItem _parentalControlEmail;

		/// <summary>
		/// Resolves the tagged child widgets, builds both tables, subscribes the handlers and
		/// applies device checks. The order matters: the support methods call SetOptionsItemState
		/// and Remove, so both tables have to exist before they run.
		/// </summary>
		public OptionsView( [ Zenjector.Module.Resource( "Prefabs/View/Shared/Options", ScenePath = "UIRoot/Shared" ) ] TestableGameObject obj,
				IOptions options, ISkinService skinService, IUIRootInheritor rootInheritor, ILocalizationService localizationService ) : base( obj, localizationService ) {

			obj.Transform.LocalPosition = Vector3.forward * 200;
			// Anchors the full-screen background to the transform supplied by the UI root.
			_background.SetAnchor( rootInheritor.Transform );

			_options = options;
			_skinService = skinService;

			_backButton.Clicked += BackButtonOnClick;

			// Taken before any call to HideGroupButtons, so the stored anchors are always the
			// original layout.
			_initialGroupsSpriteAnchors = _groupsSprite.GetAnchorsAdvanced();

			// ParentalControl has no tab button. It can only be opened through SelectGroup or
			// HighlightItem, which is why every loop over this table checks Second for null.
			_optionsGroups = new Dictionary<OptionsGroupType, Couple<GameObject, UIButtonAdv>>() {
				{ OptionsGroupType.Profile, new Couple<GameObject, UIButtonAdv>( _profileGroup, _profileGroupButton ) },
				{ OptionsGroupType.GraphicsAndSound, new Couple<GameObject, UIButtonAdv>( _graphicsAndSoundGroup, _graphicsAndSoundGroupButton ) },
				{ OptionsGroupType.Controls, new Couple<GameObject, UIButtonAdv>( _controlsGroup, _controlsGroupButton ) },
				{ OptionsGroupType.TexturePack, new Couple<GameObject, UIButtonAdv>( _texturePackGroup, _texturePackGroupButton ) },
				{ OptionsGroupType.ParentalControl, new Couple<GameObject, UIButtonAdv>( _parentalControlGroup, null ) },
			};

			// Holds the items every build registers. Mode-specific, debug-only and device-specific
			// items are added or removed later, and Dictionary.Add throws on a duplicate key, so
			// each later Add assumes its key is not already present.
			_optionsItems = new Dictionary<OptionsItemType, Couple<OptionsGroupType, OptionsItem.OptionsItem>>() {
				{ OptionsItemType.Skin, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Profile, _skin ) },
				{ OptionsItemType.Nickname, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Profile, _username ) },
				{ OptionsItemType.UserAuthPassword, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Profile, _userAuthPassword ) },
				{ OptionsItemType.EnableNotifications, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Profile, _enableNotifications ) },
				{ OptionsItemType.RestoreDefaults, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Profile, _restoreDefaults ) },
				{ OptionsItemType.EnableFPS, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _enableFPS ) },
				{ OptionsItemType.EnableSound, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _enableSound ) },
				{ OptionsItemType.ViewDistance, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _viewDistance ) },
				{ OptionsItemType.EnableClouds, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _enableClouds ) },
				{ OptionsItemType.FancyGraphics, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _fancyGraphics ) },
				{ OptionsItemType.InvertYAxis, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Controls, _invertYAxis ) },
				{ OptionsItemType.SplitControls, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Controls, _splitControls ) },
				{ OptionsItemType.HideMovePad, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Controls, _hideMovePad ) },
				{ OptionsItemType.DefaultTexture, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.TexturePack, _defaultTexture ) },
				{ OptionsItemType.MedievalTexture, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.TexturePack, _medievalTexture ) },
				{ OptionsItemType.ModernTexture, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.TexturePack, _modernTexture ) },
				{ OptionsItemType.TechnologyTexture, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.TexturePack, _technologyTexture ) },
				{ OptionsItemType.TronTexture, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.TexturePack, _tronTexture ) },
			};

			SubscribeToGroupEvents();
			SubscribeToOptionsItemEvents();

			// When this is false, the ViewDistance and FancyGraphics entries are removed, so later
			// lookups of those two items through the table do not find them.
			SetPowerfulDeviceOptionsSupport( DeviceInfo.IsPowerfulDevice );
			// A true argument here disables the view distance slider. That happens when the
			// maximum radius is 2 or less, or when the device is not powerful. Otherwise the
			// slider is set up from the maximum radius.
			SetViewDistanceOptionSupport( _options.MaxChunkletRadius <= 2 || !DeviceInfo.IsPowerfulDevice );
			SetMobileOptionsSupport( DeviceInfo.IsMobile );

			// The average FPS interval item is registered and wired only in debug builds. In other
			// builds Initialize disables it.
			if ( DeviceInfo.IsDebugBuild ) {
				_optionsItems.Add( OptionsItemType.AverageFPSInterval, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _averageFPSInterval ) );
				_averageFPSInterval.Clicked += AverageFpsIntervalIntervalOnClicked;
			}
		}

		/// <summary>
		/// Raised with the item type when a toggle, button or selectable item is clicked. The view
		/// does not change IOptions itself.
		/// </summary>
		public event Action<OptionsItemType> ClickableOptionsItemClicked;
		/// <summary>
		/// Carries the int value from the named-values slider for the rented-chunk highlight item.
		/// </summary>
		public event Action<OptionsItemType, int> NamedValuesSliderOptionsItemChanged;
		/// <summary>
		/// Carries the raw float value from the view distance and field of view sliders.
		/// </summary>
		public event Action<OptionsItemType, float> SliderOptionsItemChanged;

		/// <summary>
		/// Hides the tab column and stretches the groups sprite left to the background's left edge
		/// with zero offsets, keeping every other anchor from the stored originals. Returns early
		/// when the column is already hidden, so repeated calls do nothing.
		/// </summary>
		public void HideGroupButtons() {
			if ( !_groupButtonsObject.cachedGameObject.activeSelf ) {
				return;
			}

			_groupButtonsObject.cachedGameObject.SetActive( false );

			var anchors = new AnchorAdvanced( _initialGroupsSpriteAnchors ) {
				Left = _background.cachedTransform,
				LeftRelative = 0,
				LeftAbsolute = 0
			};

			_groupsSprite.SetAnchorAdvanced( anchors );
		}

		/// <summary>
		/// Looks the item up with the indexer, so an item that was never registered, or was
		/// removed, throws KeyNotFoundException. The group is selected before the flag is set
		/// because selecting a group clears every highlight.
		/// </summary>
		public void HighlightItem( OptionsItemType itemType ) {
			var info = _optionsItems[ itemType ];

			SelectGroup( info.First );
			info.Second.Highlighted = true;

			_isAnyItemHighlighted = true;
		}

		/// <summary>
		/// Copies IOptions into the widgets. Only the notifications and FPS toggles are gated by
		/// the type argument. Every other widget is rewritten on each call, so a single click
		/// handler refreshes the whole screen. The default All refreshes everything.
		/// </summary>
		public void Initialize( OptionsItemType type = OptionsItemType.All ) {
			// Profile
			_username.SetValue( _options.Nickname );
			RefreshSkin();
			if ( type.HasFlagFast( OptionsItemType.EnableNotifications ) ) {
				_enableNotifications.SetValue( _options.IsNotificationEnabled );
			}

			// Controls
			_invertYAxis.SetValue( _options.InvertYAxis );
			// The sound toggle sits under the Controls heading here, but it is registered in the
			// GraphicsAndSound group.
			_enableSound.SetValue( _options.IsSoundEnabled );

			// Controls - Horizontal movement
			_horizontalMovement.SetValue( _options.HorizontalMovementMode );

			// Controls - Mobile
			if ( DeviceInfo.IsMobile ) {
				// The split-controls and move-pad toggles are only written on mobile, the same
				// condition under which SetMobileOptionsSupport wires their clicks.
				_splitControls.SetValue( _options.IsSplitControlMode );
				_hideMovePad.SetValue( _options.HideMovePad );
			}

			// Chunk Rent
			_highlightRentedChunks.InitByValue( _options.HighlightRentedChunks );
			_enableAutoHighlightMyChunks.SetValue( _options.EnableAutoHighlightMyChunks );

			// Graphics & Sound
			{
				// Fancy
				_enableClouds.SetValue( _options.EnableClouds );
				_fancyGraphics.SetValue( _options.FancyGraphics );

				// FPS
				if ( type.HasFlagFast( OptionsItemType.EnableFPS ) ) {
					_enableFPS.SetValue( _options.EnableFPS );
				}

				// Average Interval
				if ( DeviceInfo.IsDebugBuild ) {
					// In debug builds the interval is shown as text and the item is enabled.
					// Otherwise it is disabled, because it is never registered in those builds.
					_averageFPSInterval.SetValue( _options.AverageFPSInterval.ToString() );
					_averageFPSInterval.Enabled = true;
				} else {
					_averageFPSInterval.Enabled = false;
				}

				// Disable Night
				_disableNight.SetValue( _options.DisableNight );

				// Field Of View
				if ( !Constants.IsCreativeOnlyBuild ) {
					// Maps a field of view between 30 and 110 onto the slider's 0 to 1 range. For
					// example, 70 gives (70 - 30) / 80 = 0.5, and 110 gives 1. This matches the 30
					// to 110 bounds passed in SetSurvivalOptionsSupport.
					_fieldOfView.SetValue( ( _options.FieldOfView - 30f ) / ( 110f - 30f ) );
					// Like the field of view slider, the tutorial toggle is left untouched in
					// creative-only builds.
					_enableTutorial.SetValue( _options.TutorialEnabled );
				}

				// View Distance
				_viewDistance.SetValue( ( _options.ChunkletLookRadius - 2f ) / ( _options.MaxChunkletRadius - 2f ) );
			}

			// Texture Pack
			{
				// Every pack item is set to true first. The switch then sets only the current pack
				// to false, so exactly one item differs. A TexturePack value with no case leaves
				// all five at true.
				_defaultTexture.SetValue( true );
				_medievalTexture.SetValue( true );
				_modernTexture.SetValue( true );
				_technologyTexture.SetValue( true );
				_tronTexture.SetValue( true );

				switch ( _options.TexturePack ) {
					case TexturePack.Default:
						_defaultTexture.SetValue( false );
						break;
					case TexturePack.Medieval:
						_medievalTexture.SetValue( false );
						break;
					case TexturePack.Modern:
						_modernTexture.SetValue( false );
						break;
					case TexturePack.Technology:
						_technologyTexture.SetValue( false );
						break;
					case TexturePack.Tron:
						_tronTexture.SetValue( false );
						break;
				}
			}

			// Parental Control
			{
				_enableChat.SetValue( _options.EnableChat );
				// An empty or null password shows "?". Otherwise each character becomes '*' and
				// the result is cut to at most 10 characters. For example, an 11-character
				// password shows ten stars, and a 4-character one shows four.
				_parentalControlPassword.SetValue( string.IsNullOrEmpty( _options.ParentalControlPassword )
					? "?"
					: Regex.Replace( _options.ParentalControlPassword, ".", "*" ).Substring( 0, Math.Min( _options.ParentalControlPassword.Length, 10 ) ) );
				// The change-password item is enabled only when the last session was an email
				// session. Going through SetOptionsItemState also makes the Profile table
				// re-layout.
				SetOptionsItemState( OptionsItemType.UserAuthPassword, _options.LastSessionType == SessionType.Email );
				_parentalControlEmail.SetValue( _options.ParentalControlEmail );
			}
		}

		/// <summary>
		/// Public entry to the same path a tab click takes, including the scroll reset and clearing
		/// of highlights.
		/// </summary>
		public void SelectGroup( OptionsGroupType groupType ) {
			OptionsGroupButtonOnClicked( groupType );
		}

		/// <summary>
		/// Turning the group on registers it only if it is missing and moves the tab table's top
		/// anchor offset to 0. Turning it off removes the entry, hides its panel directly (group
		/// switches no longer reach it once removed) and moves the offset to -80. The tab button is
		/// enabled or disabled to match.
		/// </summary>
		public void SetChunkRentGroupState( bool enable ) {

			if ( enable ) {
				if ( !_optionsGroups.ContainsKey( OptionsGroupType.RentChunk ) ) {
					_optionsGroups.Add( OptionsGroupType.RentChunk, new Couple<GameObject, UIButtonAdv>( _rentChunkGroup, _rentChunkGroupButton ) );
				}

				_groupButtons.topAnchor.absolute = 0;

			} else {
				_optionsGroups.Remove( OptionsGroupType.RentChunk );
				_rentChunkGroup.SetActive( false );

				_groupButtons.topAnchor.absolute = -80;
			}

			_rentChunkGroupButton.Enabled = enable;
		}

		/// <summary>
		/// In game, the background is fully opaque white. Otherwise its alpha drops to 1/255, so it
		/// stays in place but is almost invisible. The username item is deactivated while in game.
		/// </summary>
		public void SetInGameState( bool inGame ) {
			if ( inGame ) {
				EnableBackground();

			} else {
				DisableBackground();
			}

			_username.Active = !inGame;
		}

		/// <summary>
		/// Enables or disables an item's widget and asks its group's UITableAdvanced to reposition,
		/// so the rows re-layout. An unregistered item is logged instead of thrown on. The item's
		/// group must still be in _optionsGroups, or the second lookup throws.
		/// </summary>
		public void SetOptionsItemState( OptionsItemType optionsItemType, bool state ) {
			if ( _optionsItems.ContainsKey( optionsItemType ) ) {
				var info = _optionsItems[ optionsItemType ];
				info.Second.Enabled = state;
				_optionsGroups[ info.First ].First.GetComponent<UITableAdvanced>().repositionNow = true;
			} else {
				SLogger.LogError( SLogger.LogComponents.Options, $"Missing {optionsItemType} in _optionsItems dictionary" );
			}
		}

		/// <summary>
		/// Registers mode-specific items with Dictionary.Add, so a second call with overlapping
		/// modes throws on duplicate keys. The redesign runs last so that items and groups
		/// registered here are recolored as well.
		/// </summary>
		public void SetOptionsSupport( GlobalGameType supportedModes ) {
			SetCreativeOptionsSupport( supportedModes );
			SetSurvivalOptionsSupport( supportedModes );
			SetMultiplayerOptionsSupport( supportedModes );

			ChangeInterfaceDesign();
		}

		/// <summary>
		/// Shows the tab column again and restores the anchors saved in the constructor. Returns
		/// early when the column is already visible.
		/// </summary>
		public void ShowGroupButtons() {
			if ( _groupButtonsObject.cachedGameObject.activeSelf ) {
				return;
			}

			_groupButtonsObject.cachedGameObject.SetActive( true );

			_groupsSprite.SetAnchorAdvanced( _initialGroupsSpriteAnchors );
		}

		/// <summary>
		/// Values are refreshed before the Profile group is opened, so the first visible panel
		/// already shows current settings.
		/// </summary>
		public override void Show() {
			base.Show();
			Initialize();
			OptionsGroupButtonOnClicked( OptionsGroupType.Profile );
		}

		private void BackButtonOnClick() {
			OnEscapePressed();
		}

		/// <summary>
		/// When the tab column is hidden, escape first brings it back, refreshes the
		/// parental-control icon and returns to Profile. Only when the column is already visible
		/// does escape fall through to the base behaviour.
		/// </summary>
		protected override void OnEscapePressed() {
			if ( !_groupButtonsObject.cachedGameObject.activeSelf ) {
				SetParentalControlIcon();
				ShowGroupButtons();
				OptionsGroupButtonOnClicked( OptionsGroupType.Profile );
			} else {
				base.OnEscapePressed();
			}
		}

		/// <summary>
		/// Writes localized names into every widget. Some of the labels differ between
		/// survival-only, creative-only and mixed builds, and the mobile-only labels are written
		/// only on mobile.
		/// </summary>
		protected override void UpdateLocalization() {
			_titleLabel.text = LangResources.Common.Options;

			// Profile
			_username.Name = LangResources.Options.Username;
			_skin.Name = LangResources.Common.Skin;
			_enableNotifications.Name = LangResources.Options.EnableNotifications;

			// Controls
			_invertYAxis.Name = LangResources.Options.InvertYAxis;
			_enableSound.Name = LangResources.Options.EnableSound;

			// Graphics & Sound
			{
				_viewDistance.Name = LangResources.Options.ChunkLoadRadius;
				_enableClouds.Name = LangResources.Options.EnableClouds;
				_fancyGraphics.Name = LangResources.Options.FancyGraphics;
				_enableFPS.Name = LangResources.Options.EnableFPS;
				if ( DeviceInfo.IsDebugBuild ) {
					_averageFPSInterval.Name = LangResources.Options.AverageFPSInterval;
				}
			}

			// Texture Pack
			_defaultTexture.Name = LangResources.Options.ClassicTexture;
			_medievalTexture.Name = LangResources.Options.MedievalTexture;
			_modernTexture.Name = LangResources.Options.ModernTexture;
			_technologyTexture.Name = LangResources.Options.TechnologyTexture;
			_tronTexture.Name = LangResources.Options.TronTexture;

			// Rent Chunk
			_highlightRentedChunks.Initialize( GameConstants.AutoHideRentedChunksOptionValues );

			// ParentalControl
			_enableChat.Name = LangResources.Options.EnableChat;
			_parentalControlPassword.Name = LangResources.Options.Password;
			_parentalControlEmail.Name = LangResources.Options.Email;
			_parentalControl.Name = LangResources.ParentalControl.Name;
			_restoreDefaults.Name = LangResources.Options.RestoreDefaults;
			_userAuthPassword.Name = LangResources.Options.ChangeAuthPassword;

			// In survival-only builds, the field of view gets the plain label and the
			// creative-side items are left unnamed. In the other builds, creative-only uses the
			// plain night label, while mixed builds use the mode-qualified labels for night, field
			// of view and tutorial.
			if ( Constants.IsSurvivalOnlyBuild ) {
				_fieldOfView.Name = LangResources.Options.FieldOfView;
			} else {
				_horizontalMovement.Name = LangResources.Options.HorizontalMovement;
				_enableAutoHighlightMyChunks.Name = LangResources.Options.EnableAutoHighlightChunks;
				_highlightRentedChunks.Name = LangResources.Options.AutoHideMyChunks;

				if ( Constants.IsCreativeOnlyBuild ) {
					_disableNight.Name = LangResources.Options.DisableNight;
				} else {
					_disableNight.Name = LangResources.Options.DisableNightInCreative;
					_fieldOfView.Name = LangResources.Options.FieldOfViewInSurvival;
					_enableTutorial.Name = LangResources.Options.TutorialEnabled;
				}
			}

			if (DeviceInfo.IsMobile)
            {
				_splitControls.Name = LangResources.Options.SplitControls;
				_hideMovePad.Name = LangResources.Options.HideMovePad;
			}
		}

		/// <summary>
		/// Runs only for the alternative design. It tints the first child sprite of each tab button
		/// and the icon of each registered item with the same light blue.
		/// </summary>
		private void ChangeInterfaceDesign() {
			if ( !Constants.IsAlternativeDesign ) {
				return;
			}

			var color = new Color32( 0, 205, 255, 255 );
			var list = _optionsGroups.Values
				.Where( i => i.Second != null )
				.Select( i => i.Second )
				.ToList();

			// The rent-chunk button is added explicitly because it may be missing from
			// _optionsGroups. When it is present, it is simply tinted twice.
			list.Add( _rentChunkGroupButton );

			foreach ( var item in list ) {
				item.transform
					.GetChild( 0 )
					.GetComponent<UISprite>()
					.color = color;
			}

			foreach ( var item in _optionsItems ) {
				// Items whose enum name contains "Texture" keep their own icon colors.
				if ( !item.Key.ToString().Contains( "Texture" ) ) {
					item.Value.Second.Icon.color = color;
				}
			}
		}

		private void DisableBackground() {
			// Alpha 1/255 instead of 0, so the background remains drawn but is nearly invisible.
			_background.color = new Color( 1, 1, 1, 1f / 255 );
		}

		private void EnableBackground() {
			_background.color = Color.white;
		}

		/// <summary>
		/// Clears the highlight on every registered item, but only when something was highlighted
		/// since the last clear.
		/// </summary>
		private void HideHighlightsOnItems() {
			if ( !_isAnyItemHighlighted ) {
				return;
			}

			_isAnyItemHighlighted = false;

			foreach ( var couple in _optionsItems.Values ) {
				couple.Second.Highlighted = false;
			}
		}

		/// <summary>
		/// Shared handler for tab clicks, SelectGroup, Show and escape. It resets scrolling, shows
		/// only the chosen group's panel, marks only its tab as selected, sets the heading and
		/// clears highlights. Groups that are not in the table, such as a removed RentChunk, are
		/// neither shown nor hidden here.
		/// </summary>
		private void OptionsGroupButtonOnClicked( OptionsGroupType groupType ) {
			_scrollView.StopScroll();
			_scrollView.ResetPosition();
			// After the reset, the scroll view is moved down by 0.25 units relative to its current
			// position.
			_scrollView.MoveRelative( Vector3.down * 0.25f );

			foreach ( var optionsGroup in _optionsGroups ) {
				var activate = optionsGroup.Key == groupType;
				optionsGroup.Value.First.SetActive( activate );

				if ( optionsGroup.Value.Second != null ) {
					optionsGroup.Value.Second.SetSelectedState( activate );
				}
			}


			switch ( groupType ) {
				case OptionsGroupType.ParentalControl:
					_groupLabel.text = LangResources.ParentalControl.Name;
					break;
				case OptionsGroupType.Profile:
					_groupLabel.text = LangResources.Options.Profile;
					// Opening Profile also starts the skin preview animation. No other group stops
					// it here.
					_skin.EnableAnimation();
					break;
				case OptionsGroupType.GraphicsAndSound:
					_groupLabel.text = LangResources.Options.Graphics;
					break;
				case OptionsGroupType.Controls:
					_groupLabel.text = LangResources.Options.Controls;
					break;
				case OptionsGroupType.RentChunk:
					_groupLabel.text = LangResources.ChunkRent.ChunkRentals;
					break;
				case OptionsGroupType.TexturePack:
					_groupLabel.text = LangResources.Options.TexturePack;
					break;
			}

			HideHighlightsOnItems();
		}

		/// <summary>
		/// Looks up the skin texture by the product id stored in IOptions and shows it in the skin
		/// item. Only Initialize calls it, so a skin change shows up after the next Initialize.
		/// </summary>
		private void RefreshSkin() {
			var texture = _skinService.GetSkinTextureBySkinProductId( _options.Skin );
			_skin.SetValue( texture );
		}

		/// <summary>
		/// With creative support, the night and horizontal-movement items are registered and their
		/// clicks wired. Without it, they are only disabled. The rent-chunk group and its two items
		/// exist only when multiplayer creative is supported.
		/// </summary>
		private void SetCreativeOptionsSupport( GlobalGameType supportedModes ) {
			if ( supportedModes.HasCreative() ) {
				_optionsItems.Add( OptionsItemType.DisableNight, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _disableNight ) );
				_optionsItems.Add( OptionsItemType.HorizontalMovementMode, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Controls, _horizontalMovement ) );
				_disableNight.Clicked += DisableNightOnClicked;
				_horizontalMovement.Clicked += HorizontalMovementOnClicked;
			} else {
				_disableNight.Enabled = false;
				_horizontalMovement.Enabled = false;
			}

			if ( supportedModes.HasMultiplayerCreative() ) {
				// Uses Add, so this throws if RentChunk was already registered, for example by an
				// earlier SetChunkRentGroupState(true).
				_optionsGroups.Add( OptionsGroupType.RentChunk, new Couple<GameObject, UIButtonAdv>( _rentChunkGroup, _rentChunkGroupButton ) );
				_optionsItems.Add( OptionsItemType.HighlightRentedChunks, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.RentChunk, _highlightRentedChunks ) );
				_optionsItems.Add( OptionsItemType.EnableAutoHighlightMyChunks, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.RentChunk, _enableAutoHighlightMyChunks ) );

				_rentChunkGroupButton.Clicked += () => OptionsGroupButtonOnClicked( OptionsGroupType.RentChunk );
				_highlightRentedChunks.Changed += HighlightRentedChunksOnChanged;
				_enableAutoHighlightMyChunks.Clicked += EnableAutoHighlightMyChunksOnClicked;
			} else {
				// RentChunk is not registered at this point, so the removal does nothing. The call
				// still hides the panel and tab button and moves the table's top anchor offset to
				// -80.
				SetChunkRentGroupState( false );
				_highlightRentedChunks.Enabled = false;
				_enableAutoHighlightMyChunks.Enabled = false;
			}
		}

		/// <summary>
		/// On mobile, the three mobile toggles get click handlers. Elsewhere they are disabled
		/// through SetOptionsItemState, which also re-lays out their group tables.
		/// </summary>
		private void SetMobileOptionsSupport( bool isSupported ) {
			if ( isSupported ) {
				_splitControls.Clicked += SplitControlsOnClick;
				_hideMovePad.Clicked += HideMovePadOnClicked;
				_enableNotifications.Clicked += EnableNotificationsOnClicked;
			} else {
				SetOptionsItemState( OptionsItemType.SplitControls, false );
				SetOptionsItemState( OptionsItemType.HideMovePad, false );
				SetOptionsItemState( OptionsItemType.EnableNotifications, false );
			}
		}

		/// <summary>
		/// With multiplayer, the parental-control entry and its three items are registered and
		/// wired. The email item is registered before it is disabled, because SetOptionsItemState
		/// only logs an error for an unregistered item.
		/// </summary>
		private void SetMultiplayerOptionsSupport( GlobalGameType supportedModes ) {
			if ( supportedModes.HasMultiplayer() ) {
				_optionsItems.Add( OptionsItemType.ParentalControl, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Profile, _parentalControl ) );
				_optionsItems.Add( OptionsItemType.EnableChat, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.ParentalControl, _enableChat ) );
				_optionsItems.Add( OptionsItemType.ParentalControlPassword, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.ParentalControl, _parentalControlPassword ) );
				_optionsItems.Add( OptionsItemType.ParentalControlEmail, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.ParentalControl, _parentalControlEmail ) );

				_parentalControl.Clicked += ParentalControlOnClicked;
				_enableChat.Clicked += EnableChatOnClicked;
				_parentalControlPassword.Clicked += ParentalControlPasswordOnClicked;
				_parentalControlEmail.Clicked += ParentalControlEmailOnClicked;

				SetOptionsItemState( OptionsItemType.ParentalControlEmail, false );

				// Sets the lock or unlock icon from the current chat setting so it is right before
				// the screen is first shown.
				SetParentalControlIcon();
			} else {
				_parentalControl.Enabled = false;
			}
		}

		/// <summary>
		/// Chooses the unlock icon path when chat is enabled and the lock icon path otherwise. It
		/// runs at setup and whenever escape brings the tab column back.
		/// </summary>
		private void SetParentalControlIcon() {
			_parentalControl.SetValue(
				_options.EnableChat ? "OptionsIcons/OptItem_ParentalControlUnlock" : "OptionsIcons/OptItem_ParentalControlLock" );
		}

		/// <summary>
		/// On a powerful device, only the fancy-graphics click is wired. Otherwise fancy graphics
		/// is disabled and both it and view distance are dropped from the table, so
		/// SetOptionsItemState logs an error for them afterwards.
		/// </summary>
		private void SetPowerfulDeviceOptionsSupport( bool isSupported ) {
			if ( isSupported ) {
				_fancyGraphics.Clicked += EnableFancyGraphics;
			} else {
				_fancyGraphics.Enabled = false;
				_optionsItems.Remove( OptionsItemType.ViewDistance );
				_optionsItems.Remove( OptionsItemType.FancyGraphics );
			}
		}

		/// <summary>
		/// With survival support, the field of view slider is registered and set up with 81 (110 -
		/// 30 + 1) and 30, the same 30 to 110 bounds Initialize uses. The tutorial toggle needs
		/// multiplayer survival support, and each unsupported item is disabled instead.
		/// </summary>
		private void SetSurvivalOptionsSupport( GlobalGameType supportedModes ) {
			if ( supportedModes.HasSurvival() ) {
				_optionsItems.Add( OptionsItemType.FieldOfView, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.GraphicsAndSound, _fieldOfView ) );
				_fieldOfView.Initialize( 110 - 30 + 1, 30 );
				_fieldOfView.Changed += FieldOfViewOnChanged;
			} else {
				_fieldOfView.Enabled = false;
			}

			if ( supportedModes.HasMultiplayerSurvival() ) {
				_optionsItems.Add( OptionsItemType.EnableTutorial, new Couple<OptionsGroupType, OptionsItem.OptionsItem>( OptionsGroupType.Controls, _enableTutorial ) );
				_enableTutorial.Clicked += EnableTutorialOnClicked;
			} else {
				_enableTutorial.Enabled = false;
			}
		}

		/// <summary>
		/// A true argument disables the slider. A false argument sets it up with (max - 2 + 1) and
		/// 2, for example 5 and 2 when the maximum radius is 6, matching the 2-based mapping in
		/// Initialize, and wires its change event.
		/// </summary>
		private void SetViewDistanceOptionSupport( bool isSupported ) {
			if ( isSupported ) {
				_viewDistance.Enabled = false;
			} else {
				_viewDistance.Initialize( _options.MaxChunkletRadius - 2 + 1, 2 );
				_viewDistance.Changed += ViewDistanceOnChanged;
			}
		}

		/// <summary>
		/// Wires the four tabs present in every build. The rent-chunk tab is wired in
		/// SetCreativeOptionsSupport, and ParentalControl has no tab.
		/// </summary>
		private void SubscribeToGroupEvents() {
			_profileGroupButton.Clicked += () => OptionsGroupButtonOnClicked( OptionsGroupType.Profile );
			_graphicsAndSoundGroupButton.Clicked += () => OptionsGroupButtonOnClicked( OptionsGroupType.GraphicsAndSound );
			_controlsGroupButton.Clicked += () => OptionsGroupButtonOnClicked( OptionsGroupType.Controls );
			_texturePackGroupButton.Clicked += () => OptionsGroupButtonOnClicked( OptionsGroupType.TexturePack );
		}

		/// <summary>
		/// Wires the items that every build supports. Mode-, device- and build-specific items are
		/// wired in the support methods and the constructor.
		/// </summary>
		private void SubscribeToOptionsItemEvents() {
			_skin.Clicked += SkinOnClick;
			_username.Clicked += UsernameOnClick;
			_userAuthPassword.Clicked += UserAuthPasswordOnClicked;
			_restoreDefaults.Clicked += RestoreDefaultsOnClicked;
			_enableFPS.Clicked += EnableFPSOnClicked;
			_enableSound.Clicked += EnableSoundOnClick;
			_enableClouds.Clicked += EnableCloudsOnClicked;
			_invertYAxis.Clicked += InvertYAxisOnClick;
			_defaultTexture.Clicked += DefaultTextureOnClicked;
			_medievalTexture.Clicked += MedievalTextureOnClicked;
			_modernTexture.Clicked += ModernTextureOnClicked;
			_technologyTexture.Clicked += TechnologyTextureOnClicked;
			_tronTexture.Clicked += TronTextureOnClicked;
		}

		/// <summary>
		/// Null-conditional raise, so a click with no subscribers does nothing.
		/// </summary>
		protected virtual void OnClickableOptionsItemClicked( OptionsItemType clickableOptionsItemType ) {
			ClickableOptionsItemClicked?.Invoke( clickableOptionsItemType );
		}

		protected virtual void OnSliderOptionsItemChanged( OptionsItemType item, float value ) {
			SliderOptionsItemChanged?.Invoke( item, value );
		}

		private void OnNamedValuesSliderOptionsItemChanged( OptionsItemType namedValueItemType, int value ) {
			NamedValuesSliderOptionsItemChanged?.Invoke( namedValueItemType, value );
		}

		/// <summary>
		/// Only raises the event. No Initialize follows, so the widgets show restored values after
		/// the next refresh, such as the next Show.
		/// </summary>
		private void RestoreDefaultsOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.RestoreDefaults );
		}

		private void ParentalControlEmailOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.ParentalControlEmail );
			// Refreshes right after raising, so the email item shows whatever a subscriber stored
			// in IOptions during the event.
			Initialize( OptionsItemType.ParentalControlEmail );
		}

		private void ParentalControlPasswordOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.ParentalControlPassword );
			Initialize( OptionsItemType.ParentalControlPassword );
		}

		/// <summary>
		/// The refresh rewrites the chat toggle from IOptions. The lock icon is updated later by
		/// SetParentalControlIcon.
		/// </summary>
		private void EnableChatOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableChat );
			Initialize( OptionsItemType.EnableChat );
		}

		/// <summary>
		/// Only raises the event, so the lock icon is not refreshed here.
		/// </summary>
		private void ParentalControlOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.ParentalControl );
		}

		private void UsernameOnClick() {
			OnClickableOptionsItemClicked( OptionsItemType.Nickname );
		}

		private void UserAuthPasswordOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.UserAuthPassword );
		}

		private void SkinOnClick() {
			OnClickableOptionsItemClicked( OptionsItemType.Skin );
		}

		private void InvertYAxisOnClick() {
			// Raise-then-refresh pattern: Initialize reads IOptions right after the event, so the
			// toggle reflects the new value only if a subscriber updated IOptions synchronously.
			OnClickableOptionsItemClicked( OptionsItemType.InvertYAxis );
			Initialize( OptionsItemType.InvertYAxis );
		}

		private void EnableSoundOnClick() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableSound );
			Initialize( OptionsItemType.EnableSound );
		}

		private void EnableCloudsOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableClouds );
			Initialize( OptionsItemType.EnableClouds );
		}

		/// <summary>
		/// Wired only on powerful devices by SetPowerfulDeviceOptionsSupport.
		/// </summary>
		private void EnableFancyGraphics() {
			OnClickableOptionsItemClicked( OptionsItemType.FancyGraphics );
			Initialize( OptionsItemType.FancyGraphics );
		}

		/// <summary>
		/// The EnableFPS argument matters: that toggle is one of the two items Initialize writes
		/// only when the type includes its flag.
		/// </summary>
		private void EnableFPSOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableFPS );
			Initialize( OptionsItemType.EnableFPS );
		}

		/// <summary>
		/// Wired only in debug builds, where Initialize writes the interval text and enables the
		/// item.
		/// </summary>
		private void AverageFpsIntervalIntervalOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.AverageFPSInterval );
			Initialize( OptionsItemType.AverageFPSInterval );
		}

		private void EnableAutoHighlightMyChunksOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableAutoHighlightMyChunks );
			Initialize( OptionsItemType.EnableAutoHighlightMyChunks );
		}

		/// <summary>
		/// The EnableNotifications argument matters: Initialize writes that toggle only when the
		/// type includes its flag. It is wired on mobile only.
		/// </summary>
		private void EnableNotificationsOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableNotifications );
			Initialize( OptionsItemType.EnableNotifications );
		}

		private void EnableTutorialOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.EnableTutorial );
			Initialize( OptionsItemType.EnableTutorial );
		}

		/// <summary>
		/// After the refresh, the pack set in IOptions is the only item set to false, so the other
		/// pack items go back to true.
		/// </summary>
		private void MedievalTextureOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.MedievalTexture );
			Initialize( OptionsItemType.MedievalTexture );
		}

		private void ModernTextureOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.ModernTexture );
			Initialize( OptionsItemType.ModernTexture );
		}

		private void TechnologyTextureOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.TechnologyTexture );
			Initialize( OptionsItemType.TechnologyTexture );
		}

		private void TronTextureOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.TronTexture );
			Initialize( OptionsItemType.TronTexture );
		}

		private void DefaultTextureOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.DefaultTexture );
			Initialize( OptionsItemType.DefaultTexture );
		}

		/// <summary>
		/// Wired only when creative is supported.
		/// </summary>
		private void DisableNightOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.DisableNight );
			Initialize( OptionsItemType.DisableNight );
		}

		private void HorizontalMovementOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.HorizontalMovementMode );
			Initialize( OptionsItemType.HorizontalMovementMode );
		}

		/// <summary>
		/// Wired only on mobile, the same condition under which Initialize writes this toggle.
		/// </summary>
		private void HideMovePadOnClicked() {
			OnClickableOptionsItemClicked( OptionsItemType.HideMovePad );
			Initialize( OptionsItemType.HideMovePad );
		}

		private void SplitControlsOnClick() {
			OnClickableOptionsItemClicked( OptionsItemType.SplitControls );
			Initialize( OptionsItemType.SplitControls );
		}

		/// <summary>
		/// Passes the slider's raw value on. It does not refresh, since the slider already shows
		/// the value the user set.
		/// </summary>
		private void ViewDistanceOnChanged( float value ) {
			OnSliderOptionsItemChanged( OptionsItemType.ViewDistance, value );
		}

		private void FieldOfViewOnChanged( float value ) {
			OnSliderOptionsItemChanged( OptionsItemType.FieldOfView, value );
		}

		/// <summary>
		/// Forwards the named-values slider's int as HighlightRentedChunks. Wired only with
		/// multiplayer creative support.
		/// </summary>
		private void HighlightRentedChunksOnChanged( int value ) {
			OnNamedValuesSliderOptionsItemChanged( OptionsItemType.HighlightRentedChunks, value );
		}
	}
}
