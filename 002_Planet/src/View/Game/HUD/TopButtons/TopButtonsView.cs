/*
 * Lays out and wires the HUD top button bar: chat, toggle-chat, teleport and camera, plus store
 * and menu buttons on non-standalone devices or store-stand and help buttons on standalone ones.
 * SetGameType must run first; it fills _allReadyFlags with the buttons expected to report a layout
 * change and hooks their background onChange handlers. Each handler adds its flag to _readyFlags
 * and unhooks itself. When the two sets match, OnReady applies a pending offset or builds
 * DeadAreas and raises Ready. SetOffset moves buttons down, clears readiness and re-arms the
 * handlers for another round.
 */
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.Enums;
using System;
using System.Collections.Generic;

namespace Planet.View.Game.HUD.TopButtons
{
	public class TopButtonsView : View, ITopButtonsView
	{
		public event Action<TopButtonsButtonType> ButtonClick;
		public event Action Ready;
		public event Action<bool> DropDownStateChange;
		public event Action<ChatButtonType> DropDownItemClicked;


		public UISprite ChatButtonsBackground
		{
			get { return _chatButton.Background; }
		}

		/// <summary>
		/// Button rectangles built by OnReady and nulled by SetOffset until the layout settles
		/// again; with the Toggle flag the last entry is the drop-down slot.
		/// </summary>
		public List<Rect> DeadAreas { get; private set; }
		public ITransform DropDownTransform { get; private set; }

		public Transform HelpButtonsBackground
		{
			get { return _helpButton.Background.cachedTransform; }
		}

		public Transform MenuButtonsBackground
		{
			get { return _menuButton.Background.cachedTransform; }
		}

		public Transform StoreButtonsBackground
		{
			get { return _storeButton.Background.cachedTransform; }
		}

		public Transform ToggleChatButtonsWidgetTransform
		{
			get { return _toggleChatButton.transform; }
		}

		[Specify("HelpButton/Frame")] private UISprite _helpButtonFrame;

		[Specify("StoreStandButton/Frame")] private UISprite _storeStandButtonFrame;

		[Specify("ToggleChatButton/Items/Background")] private UISprite _backgroundItems;

		[Specify("CameraButton")] private UIButtonAdv _cameraButton;

		[Specify("CameraButton/Frame")] private UISprite _cameraButtonFrame;

		[Specify("ChatButton")] private UIButtonAdv _chatButton;

		[Specify("ChatButton/Frame")] private UISprite _chatButtonFrame;

		[Specify("ToggleChatButton", CreateIfMissing = true)]
		private DropDown<ChatButtonType> _dropDown;

		[Specify("ToggleChatButton/FilterIcon")]
		private Transform _filterIconTransform;

		[Specify("HelpButton")] private UIButtonAdv _helpButton;

		[Specify("MenuButton")] private UIButtonAdv _menuButton;

		[Specify("MenuButton/Frame")] private UISprite _menuButtonFrame;

		[Specify("StoreButton")] private UIButtonAdv _storeButton;

		[Specify("StoreButton/Frame")] private UISprite _storeButtonFrame;

		[Specify("StoreStandButton")] private UIButtonAdv _storeStandButton;

		[Specify("PlayerTeleport")] private UIButtonAdv _teleportButton;

		[Specify("PlayerTeleport/Frame")] private UISprite _teleportButtonFrame;

		[Specify("ToggleChatButton")] private UIButtonAdv _toggleChatButton;

		[Specify("ToggleChatButton/Frame")] private UISprite _toggleChatButtonFrame;

		[Specify("ToggleChatButton/Icon")]
		private Transform _toggleChatButtonIconTransform;

		[Specify("ToggleChatButton/Notification")]
		private UISprite _toggleChatButtonNotification;

		/// <summary>
		/// Captured right after anchoring to the UI root; SetOffset always shifts from these, so
		/// repeated offsets don't add up.
		/// </summary>
		private readonly AnchorAbsolute _originalChatButtonAnchors;
		private readonly AnchorAbsolute _originalTeleportButtonAnchors;
		private readonly IUIRootInheritor _uiRootInheritor;

		protected TopButtonsView([Resource("Prefabs/View/Game/HUD/TopButtons", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) :
		base(obj, localizationService)
		{
			_uiRootInheritor = uiRootInheritor;

			_dropDown.Clicked += DropDownOnClicked;
			_dropDown.DropDownStateChanged += DropDownOnDropDownStateChanged;
			DropDownTransform = _dropDown.ItemsTransform;

			_chatButton.Background.SetAnchor(uiRootInheritor.Transform);
			_dropDown.ItemsBackground.rightAnchor.target = _dropDown.ItemsBackground.leftAnchor.target = uiRootInheritor.Transform;

			// Hooked before SetGameType runs, so a chat layout change before then finds no Chat
			// flag and disables the chat button.
			_chatButton.Background.onChange += ChatButtonBackgroundOnChange;
			_originalChatButtonAnchors = _chatButton.Background.GetAnchorsAbsolute();

			_originalTeleportButtonAnchors = _teleportButton.Background.GetAnchorsAbsolute();

			// The camera button has no ready flag and is wired here for every game type.
			_cameraButton.Clicked += () => OnButtonClick(TopButtonsButtonType.Camera);

			ChangeInterfaceDesign();
		}

		/// <summary>
		/// One bit per button that must report a layout change before the bar counts as ready.
		/// </summary>
		[Flags]
		protected enum ReadyFlags
		{
			None = 0,
			Chat = 1 << 0,
			Toggle = 1 << 1,
			Teleport = 1 << 2,
			Store = 1 << 3,
			Menu = 1 << 4,
			StoreStand = 1 << 5,
			Help = 1 << 6,
		}

		/// <summary>
		/// The expected set for the current game type; _readyFlags collects the buttons that have
		/// reported since the last reset.
		/// </summary>
		private ReadyFlags _allReadyFlags;

		/// <summary>
		/// An offset requested before the bar was ready, replayed by OnReady; 0 means none pending.
		/// </summary>
		private int _offset;
		private AnchorAbsolute _originalHelpButtonAnchors;
		private AnchorAbsolute _originalMenuButtonAnchors;
		private bool _parentalControlEnabled;
		private ReadyFlags _readyFlags;

		public void HideDropDown()
		{
			_dropDown.Close();
		}

		public void SetChatFilteredFlag(bool isChatFiltered)
		{
			_filterIconTransform.gameObject.SetActive(isChatFiltered);
		}

		public void SetDropDownListItems(List<IDropDownItem<ChatButtonType>> list)
		{
			_dropDown.Initialize(list, UIPopupList.Position.Below);
			_dropDown.Obj.Transform.Transform.ChangeLabelFont(LocalizationService.LabelFont);
		}

		public void SetGameType(GameType gameType)
		{
			// Rebuilt from None on each call: a multiplayer non-standalone game expects Chat,
			// Toggle, Teleport, Store and Menu, and a tutorial never expects Store or StoreStand.
			_allReadyFlags = ReadyFlags.None;

			if (!gameType.IsSinglePlayer())
			{
				_allReadyFlags |= ReadyFlags.Chat | ReadyFlags.Toggle | ReadyFlags.Teleport;
			}

			if (DeviceInfo.IsStandalone)
			{
				_allReadyFlags |= ReadyFlags.StoreStand | ReadyFlags.Help;
			}
			else
			{
				_allReadyFlags |= ReadyFlags.Store | ReadyFlags.Menu;
			}

			if (gameType == GameType.Tutorial)
			{
				_allReadyFlags &= ~(ReadyFlags.Store | ReadyFlags.StoreStand);
			}

			// Each button with a flag gets a readiness handler on its background and a click
			// handler; buttons without one are disabled.
			if (HasFlagFast(ReadyFlags.Chat))
			{
				_chatButton.Clicked += () => OnButtonClick(TopButtonsButtonType.Chat);
			}

			if (HasFlagFast(ReadyFlags.Toggle))
			{
				_toggleChatButton.Background.onChange += ToggleChatButtonBackgroundOnChange;
				_toggleChatButton.Clicked += () => OnButtonClick(TopButtonsButtonType.ToggleChat);
			}
			else
			{
				_toggleChatButton.Enabled = false;
			}

			if (HasFlagFast(ReadyFlags.Teleport))
			{
				_teleportButton.Background.onChange += TeleportButtonBackgroundOnChange;
				_teleportButton.Clicked += () => OnButtonClick(TopButtonsButtonType.PlayersList);
			}
			else
			{
				_teleportButton.Enabled = false;
			}

			if (DeviceInfo.IsStandalone)
			{
				_menuButton.Enabled = false;
				_storeButton.Enabled = false;

				if (HasFlagFast(ReadyFlags.StoreStand))
				{
					_storeStandButton.Background.onChange += StoreStandButtonBackgroundOnChange;
					_storeStandButton.Clicked += () => OnButtonClick(TopButtonsButtonType.StoreStand);
					_cameraButton.Background.SetAnchor(_storeStandButton.transform);
				}
				else
				{
					_storeStandButton.Enabled = false;
					_cameraButton.Background.SetAnchor(HelpButtonsBackground);
				}

				_helpButton.Background.SetAnchor(_uiRootInheritor.Transform);
				// Hooked whatever the flags are; without Help the handler disables the help button
				// instead of marking it ready.
				_helpButton.Background.onChange += HelpButtonBackgroundOnChange;

				if (HasFlagFast(ReadyFlags.Help))
				{
					_helpButton.Clicked += () => OnButtonClick(TopButtonsButtonType.Help);
				}

				_originalHelpButtonAnchors = _helpButton.Background.GetAnchorsAbsolute();
			}
			else
			{
				_helpButton.Enabled = false;
				_storeStandButton.Enabled = false;

				if (HasFlagFast(ReadyFlags.Store))
				{
					_storeButton.Background.onChange += StoreButtonBackgroundOnChange;
					_storeButton.Clicked += () => OnButtonClick(TopButtonsButtonType.Store);
				}
				else
				{
					_storeButton.Enabled = false;
					// With the store button hidden, the camera button takes the store button's
					// absolute offsets, measured from the menu button instead.
					var anchors = _storeButton.Background.GetAnchorsAbsolute();
					_cameraButton.Background.SetUnifiedAnchor(_menuButton.gameObject.transform, anchors.LeftAbsolute, anchors.RightAbsolute, anchors.BottomAbsolute, anchors.TopAbsolute);
				}

				_menuButton.Background.SetAnchor(_uiRootInheritor.Transform);
				_menuButton.Background.onChange += MenuButtonBackgroundOnChange;

				if (HasFlagFast(ReadyFlags.Menu))
				{
					_menuButton.Clicked += () => OnButtonClick(TopButtonsButtonType.Menu);
				}

				if (!PlatformDependentConstants.StoreEnabled)
				{
					_storeButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Gear";
				}

				_originalMenuButtonAnchors = _menuButton.Background.GetAnchorsAbsolute();
			}
		}

		public void SetOffset(int offset)
		{
			// Until every expected button has reported, the offset is only stored, and only the
			// latest early value is kept.
			if (_readyFlags != _allReadyFlags)
			{
				_offset = offset;
				return;
			}

			SLogger.Log(SLogger.LogComponents.GUI, () => $"Set offset: {offset} | {_readyFlags == _allReadyFlags} | {_readyFlags} | {_originalChatButtonAnchors}");

			// Clearing readiness makes DropDownOnDropDownStateChanged and OnReady wait for the
			// moved buttons to report again.
			_readyFlags = ReadyFlags.None;
			DeadAreas = null;

			// Divides by the bar's x scale and rounds up: offset 30 at scale 0.8 gives 37.5, so
			// 38.
			offset = MathU.CeilToInt(offset / Obj.Transform.LocalScale.x);

			// Bottom and top drop by the same amount, so the button moves down without changing
			// height.
			_chatButton.Background.SetUnifiedAnchor(_originalChatButtonAnchors.Target,
				_originalChatButtonAnchors.LeftAbsolute,
				_originalChatButtonAnchors.RightAbsolute,
				_originalChatButtonAnchors.BottomAbsolute - offset,
				_originalChatButtonAnchors.TopAbsolute - offset);

			// Standalone devices shift the help button, others the menu button, each from the
			// baseline captured in SetGameType.
			var anchors = DeviceInfo.IsStandalone ? _originalHelpButtonAnchors : _originalMenuButtonAnchors;
			var button = DeviceInfo.IsStandalone ? _helpButton : _menuButton;
			button.Background.SetUnifiedAnchor(anchors.Target,
				anchors.LeftAbsolute,
				anchors.RightAbsolute,
				anchors.BottomAbsolute - offset,
				anchors.TopAbsolute - offset);

			// When the moved chat button changes and the Chat flag is set,
			// ChatButtonBackgroundOnChange clears onChange, dropping this lambda too; toggle and
			// teleport are then re-laid out and re-hooked so their next change marks them ready.
			_chatButton.Background.onChange += () =>
			{
				ChatButtonBackgroundOnChange();

				_toggleChatButton.Background.ResetAndUpdateAnchors();
				_teleportButton.Background.ResetAndUpdateAnchors();

				if (HasFlagFast(ReadyFlags.Toggle))
				{
					_toggleChatButton.Background.onChange += ToggleChatButtonBackgroundOnChange;
				}

				if (HasFlagFast(ReadyFlags.Teleport))
				{
					_teleportButton.Background.onChange += TeleportButtonBackgroundOnChange;
				}
			};

			if (DeviceInfo.IsStandalone)
			{
				// Same chain for the help button, re-laying out the store-stand button.
				button.Background.onChange += () =>
				{
					HelpButtonBackgroundOnChange();

					_storeStandButton.Background.ResetAndUpdateAnchors();
					if (HasFlagFast(ReadyFlags.StoreStand))
					{
						_storeStandButton.Background.onChange += StoreStandButtonBackgroundOnChange;
					}
				};
			}
			else
			{
				// Same chain for the menu button; the camera button is re-laid out too but has no
				// flag, so nothing waits on it.
				_menuButton.Background.onChange += () =>
				{
					MenuButtonBackgroundOnChange();

					_storeButton.Background.ResetAndUpdateAnchors();
					if (HasFlagFast(ReadyFlags.Store))
					{
						_storeButton.Background.onChange += StoreButtonBackgroundOnChange;
					}

					_cameraButton.ResetAndUpdateAnchors();
				};
			}
		}

		public void SetParentalControl(bool enable)
		{
			// Without the Chat flag the call is ignored and _parentalControlEnabled keeps its
			// value.
			if (!HasFlagFast(ReadyFlags.Chat))
			{
				return;
			}

			_parentalControlEnabled = enable;

			_chatButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = _parentalControlEnabled ? "FriendshipWhite" : "Chat";
			_toggleChatButton.Enabled = !_parentalControlEnabled;
			// With parental control on, the teleport button takes the disabled toggle button's
			// anchors; turning it off restores those captured in the constructor.
			_teleportButton.Background.SetUnifiedAnchor(_parentalControlEnabled ? _toggleChatButton.Background.GetAnchorsAbsolute() : _originalTeleportButtonAnchors);
		}

		public void SetToggleChatButtonIconZRotation(float z)
		{
			// z is written as the raw quaternion z component, keeping x, y and w, not as an angle
			// in degrees.
			_toggleChatButtonIconTransform.rotation = new Quaternion(_toggleChatButtonIconTransform.rotation.x, _toggleChatButtonIconTransform.rotation.y, z, _toggleChatButtonIconTransform.rotation.w);
		}

		public void ShowFriendshipNotification(bool state)
		{
			if (!_parentalControlEnabled)
			{
				_toggleChatButtonNotification.enabled = state;

				var dropDownItem = (IChatButtonTypeDropDownItem)_dropDown.GetItemByModel(ChatButtonType.Friendship);

				if (dropDownItem == null)
				{
					SLogger.LogError(SLogger.LogComponents.Friendship, "Can't get friendship drop down list item");
					return;
				}

				dropDownItem.ShowNotification(state);
			}
		}

		public void UpdateHudColors(Color color)
		{
			// The camera frame is recoloured on every update, so a match means the frames already
			// carry this color.
			if (_cameraButtonFrame.color == color)
			{
				return;
			}

			_chatButtonFrame.color = color;
			_teleportButtonFrame.color = color;
			_toggleChatButtonFrame.color = color;
			_cameraButtonFrame.color = color;

			if (DeviceInfo.IsStandalone)
			{
				_helpButtonFrame.color = color;
				_storeStandButtonFrame.color = color;
			}
			else
			{
				_menuButtonFrame.color = color;
				_storeButtonFrame.color = color;
			}
		}

		public override void Show()
		{
			base.Show();
			_dropDown.Close();
		}

		protected void DropDownOnDropDownStateChanged(bool state)
		{
			// Before readiness DeadAreas may be null or lack the drop-down slot, so the change is
			// neither recorded nor raised.
			if (_readyFlags != _allReadyFlags)
			{
				return;
			}

			// The last entry becomes the open item list's rectangle, or an empty Rect once it
			// closes.
			DeadAreas[DeadAreas.Count - 1] = state ? _backgroundItems.GetWidgetRect(Obj.Transform.LocalScale.x) : new Rect();

			OnDropDownStateChanged(state);
		}

		private void ChangeInterfaceDesign()
		{
			// Only the alternative design recolours the buttons: backgrounds and Icon children get
			// fixed greys, and buttons without an Icon child keep their icon color.
			if (!Constants.IsAlternativeDesign)
			{
				return;
			}

			UIButtonAdv[] buttons = { _toggleChatButton, _teleportButton, _storeStandButton, _storeButton, _menuButton, _helpButton, _chatButton, _cameraButton };
			Color32 backgroundColor = new Color32(102, 102, 102, 255);
			Color32 iconColor = new Color32(200, 200, 200, 255);

			foreach (UIButtonAdv button in buttons)
			{
				button.Background.color = backgroundColor;
				Transform iconTransform = button.transform.Find("Icon");

				if (iconTransform != null)
				{
					iconTransform.GetComponent<UISprite>().color = iconColor;
				}
			}
		}

		private void ChatButtonBackgroundOnChange()
		{
			if (HasFlagFast(ReadyFlags.Chat))
			{
				_readyFlags |= ReadyFlags.Chat;
				// Clearing onChange unhooks this handler and any lambda SetOffset added, so each
				// layout round reports Chat once.
				_chatButton.Background.onChange = null;
				OnReady();
				return;
			}

			// Without the Chat flag the button is disabled and this handler stays hooked.
			_chatButton.Enabled = false;
		}

		private bool HasFlagFast(ReadyFlags flag)
		{
			// True when any bit of flag is in the expected set, not the set reported so far.
			return (_allReadyFlags & flag) != 0;
		}

		private void MenuButtonBackgroundOnChange()
		{
			if (HasFlagFast(ReadyFlags.Menu))
			{
				_readyFlags |= ReadyFlags.Menu;
				_menuButton.Background.onChange = null;
				OnReady();
				return;
			}

			_menuButton.Enabled = false;
		}

		private void OnDropDownStateChanged(bool state)
		{
			if (DropDownStateChange != null)
			{
				DropDownStateChange(state);
			}
		}

		private void OnReady()
		{
			// Called after every handler report, but acts only once the reported set equals the
			// expected set.
			if (_allReadyFlags != _readyFlags)
			{
				return;
			}

			// A pending offset goes first; SetOffset clears readiness, so DeadAreas and Ready wait
			// for the next round.
			if (_offset != 0)
			{
				SetOffset(_offset);
				_offset = 0;
				return;
			}

			var scale = Obj.Transform.LocalScale.x;

			// Rectangles use each background's widget rect at the bar's x scale, ordered chat,
			// teleport, store, menu, camera, toggle; help and store-stand add none.
			DeadAreas = new List<Rect>();

			if (HasFlagFast(ReadyFlags.Chat))
			{
				DeadAreas.Add(_chatButton.Background.GetWidgetRect(scale));
			}

			if (HasFlagFast(ReadyFlags.Teleport))
			{
				DeadAreas.Add(_teleportButton.Background.GetWidgetRect(scale));
			}

			if (HasFlagFast(ReadyFlags.Store))
			{
				DeadAreas.Add(_storeButton.Background.GetWidgetRect(scale));
			}

			if (HasFlagFast(ReadyFlags.Menu))
			{
				DeadAreas.Add(_menuButton.Background.GetWidgetRect(scale));
			}

			DeadAreas.Add(_cameraButton.Background.GetWidgetRect(scale));

			if (HasFlagFast(ReadyFlags.Toggle))
			{
				DeadAreas.Add(_toggleChatButton.Background.GetWidgetRect(scale));
				// Placeholder for the drop-down list, overwritten by
				// DropDownOnDropDownStateChanged.
				DeadAreas.Add(new Rect());
			}

			if (Ready != null)
			{
				Ready();
			}
		}

		private void StoreButtonBackgroundOnChange()
		{
			// Hooked only when the Store flag is set, so no check is needed; the same holds for
			// the teleport, toggle and store-stand handlers.
			_readyFlags |= ReadyFlags.Store;
			_storeButton.Background.onChange = null;
			OnReady();
		}

		private void TeleportButtonBackgroundOnChange()
		{
			_readyFlags |= ReadyFlags.Teleport;
			_teleportButton.Background.onChange = null;
			OnReady();
		}

		private void ToggleChatButtonBackgroundOnChange()
		{
			_readyFlags |= ReadyFlags.Toggle;
			_toggleChatButton.Background.onChange = null;
			OnReady();
		}

		protected virtual void OnButtonClick(TopButtonsButtonType buttonType)
		{
			if (buttonType == TopButtonsButtonType.ToggleChat && _parentalControlEnabled)
			{
				return;
			}

			if (ButtonClick != null)
			{
				ButtonClick(buttonType);
			}
		}

		private void DropDownOnClicked(ChatButtonType buttonType)
		{
			_dropDown.Close();

			if (DropDownItemClicked != null)
			{
				DropDownItemClicked(buttonType);
			}
		}

		private void HelpButtonBackgroundOnChange()
		{
			if (HasFlagFast(ReadyFlags.Help))
			{
				_readyFlags |= ReadyFlags.Help;
				_helpButton.Background.onChange = null;
				OnReady();
				return;
			}

			_helpButton.Enabled = false;
		}

		private void StoreStandButtonBackgroundOnChange()
		{
			_readyFlags |= ReadyFlags.StoreStand;
			_storeStandButton.Background.onChange = null;
			OnReady();
		}
	}
}
