/*
 * The main menu screen. It binds prefab widgets and wires each button to raise ButtonClicked with
 * a MainMenuActionType. Which buttons work depends on build flags: creative-only, survival-only,
 * Facebook disabled, store enabled, debug and alternative design. It also hosts the map-mode
 * scroll list with its PageIndicator. The list raises Ready once, on the panel's first geometry
 * update, and after that Change whenever the view height changes. A language drop-down reports
 * selections through LocalizationChanged and is closed by button clicks, outside clicks, Escape
 * and Close. The account line is rebuilt from IOptions.LastSessionType on Show and on every
 * localization update.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Model.View.GameConfiguration;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.MainMenu.MapSelect;
using Planet.View.MainMenu.MapSelect.MapSelectListItem;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.MainMenu.MainMenuView
{
    using MainMenu = Planet.Enums.LangResources.MainMenu;
    using TestableGameObject = Zenjector.TestableGameObject;

    public class MainMenuView : OffsettableView, IMainMenuView
    {
        protected const string ScenePath = "UIRoot/MainMenu";

        /// <summary>
        /// Raised from OnButtonClicked only after the language drop-down has been closed.
        /// </summary>
        public event Action<MainMenuActionType> ButtonClicked;

        public event Action<string> LocalizationChanged;

        /// <summary>
        /// Carries the list panel's new view height, truncated to int, and fires only when the
        /// height differs from the last seen value.
        /// </summary>
        public event Action<int> Change;

        /// <summary>
        /// Fires once, on the list panel's first geometry update.
        /// </summary>
        public event Action Ready;

        [Specify("Select/List/Items")]
        private UICenterOnChild _centerOnChild;

        [Specify("Select/List/Items")]
        private GameObject _items;

        [Specify("Select/List")]
        private UIScrollViewAdv _list;

        [Specify("Select/PageIndicator", CreateIfMissing = true)]
        private PageIndicator _pageIndicator;

        /// <summary>
        /// Last seen panel view height; PanelOnGeometryUpdated compares against it to skip updates
        /// that do not change the height.
        /// </summary>
        private float _lastWidgetSize;

        [Specify("Account/AccountLabel")]
        private UILabel _accountLabel;

        [Specify("Buttons/Bonus")]
        private UIButtonAdv _bonusButton;

        [Specify("Buttons/ChangeServer")]
        private UIButtonAdv _changeServerButton;

        [Specify("Buttons/MoreCoins/CoinsLabel")]
        private UIButtonAdv _coinsLabelButton;

        [Specify("Buttons/Friendship")]
        private UIButtonAdv _friendshipButton;

        [Specify("Buttons/Friendship/Notification")]
        private UISprite _friendshipButtonNotification;
        
        [Specify("DropDown", CreateIfMissing = true)]
        private ColorDropDown<string> _languageDropDown;

        [Specify("Account/LogOutButton/Icon")]
        private UISprite _logoutIcon;

        [Specify("Buttons/MoreCoins")]
        private UIButtonAdv _moreCoinsButton;

        [Specify("Buttons/Options")]
        private UIButtonAdv _optionsButton;

        [Specify("Buttons/QuestionMark")]
        private UIButtonAdv _questionMarkButton;

        [Specify("Buttons/Store")]
        private UIButtonAdv _storeButton;

        [Specify("Buttons/Tips")]
        private UIButtonAdv _tipsButton;

        [Specify("VersionLabel")]
        private UILabel _versionLabel;

        [Specify]
        private UIWidget _widget;

        private readonly IPoolableFactory<IStringDropDownItem> _dropDownItemFactory;
        

        [Specify("Account/FBLoginButton")]
        protected UIButtonAdv FBLoginButton;

        [Specify("Buttons/InviteFriends")]
        protected UIButtonAdv InviteButton;

        [Specify("Account/LogOutButton")]
        protected UIButtonAdv LogOutButton;

        private readonly IOptions _options;

        public GameObject Items => _items;

        public UIScrollViewAdv List => _list;

        public MainMenuView(
            [Resource("Prefabs/View/MainMenu/MainMenu", ScenePath = ScenePath)]
            TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            IOptions options,
            IPoolableFactory<IStringDropDownItem> dropDownItemFactory,
            ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            // Hooks the list's centering and geometry callbacks that drive the page indicator and
            // the Ready and Change events.
            MapSelectConstructor();

            // Disabled first, then re-enabled with a click handler only in debug builds.
            _changeServerButton.Enabled = false;
            SetChangeServerButtonStateByDebugBuild();

            _options = options;
            _dropDownItemFactory = dropDownItemFactory;

            _widget.SetAnchor(uiRootInheritor.Transform);

            _optionsButton.Clicked += () => OnButtonClicked(MainMenuActionType.Options);
            _friendshipButton.Clicked += () => OnButtonClicked(MainMenuActionType.Friendship);
            _moreCoinsButton.Clicked += () => OnButtonClicked(MainMenuActionType.MoreCoins);
            // The coin count label is a button too and leads to the same action as the More Coins
            // button.
            _coinsLabelButton.Clicked += () => OnButtonClicked(MainMenuActionType.MoreCoins);
            _bonusButton.Clicked += () => OnButtonClicked(MainMenuActionType.Bonus);

            // Creative-only builds keep Tips and disable the question mark. The tips label takes
            // the question mark's right anchor so it fills that space.
            if (Constants.IsCreativeOnlyBuild)
            {
                _tipsButton.Clicked += () => OnButtonClicked(MainMenuActionType.Tips);

                _tipsButton.Label.rightAnchor.target = _questionMarkButton.Background.rightAnchor.target;
                _tipsButton.Label.rightAnchor.relative = _questionMarkButton.Background.rightAnchor.relative;

                _questionMarkButton.Enabled = false;
            }
            else if (Constants.IsSurvivalOnlyBuild)
            {
                _questionMarkButton.Clicked += () => OnButtonClicked(MainMenuActionType.Help);

                _tipsButton.Enabled = false;

                // Tips is disabled here, so the version label is stretched to the question mark's
                // background instead.
                _versionLabel.rightAnchor.target = _questionMarkButton.Background.transform;
            }
            else
            {
                _tipsButton.Clicked += () => OnButtonClicked(MainMenuActionType.Tips);
                _questionMarkButton.Clicked += () => OnButtonClicked(MainMenuActionType.Help);
            }

            // Without Facebook, the invite and login buttons are hidden and the account label is
            // anchored to the logout button to close the gap.
            if (DeviceInfo.FacebookDisabled)
            {
                InviteButton.gameObject.SetActive(false);
                FBLoginButton.gameObject.SetActive(false);
                _accountLabel.leftAnchor.target = LogOutButton.transform;
            }
            else
            {
                InviteButton.Clicked += () => OnButtonClicked(MainMenuActionType.Invite);

                FBLoginButton.Clicked += () =>
                {
                    // Clears the old account name before login; UpdateInfo fills it again when the
                    // menu is shown or relocalized.
                    _accountLabel.text = null;
                    OnButtonClicked(MainMenuActionType.FBLogin);
                };
            }

            _accountLabel.text = null;
            
            LogOutButton.Clicked += () =>
            {
                _accountLabel.text = null;
                OnButtonClicked(MainMenuActionType.LogOut);
            };

            if (PlatformDependentConstants.StoreEnabled)
            {
                _storeButton.Clicked += () => OnButtonClicked(MainMenuActionType.Store);
            }
            else
            {
                _storeButton.Enabled = false;
            }

            _languageDropDown.Clicked += LanguageDropDownOnClicked;

            UIEventListener eventListener = UIEventListener.Get(_widget.gameObject);
            eventListener.onClick += WidgetOnClick;

            // Re-anchors the tips label after every fill, so widgets anchored to it follow the new
            // text width.
            _tipsButton.Label.onPostFill += (widget, bufferOffset, verts, uvs, cols) => _tipsButton.Label.ResetAndUpdateAnchors();
            if (_tipsButton.Enabled)
            {
                _tipsButton.Label.modifier = UILabel.Modifier.Custom;
                // Each displayed tips text gets a trailing space appended by this modifier.
                _tipsButton.Label.customModifier = s => s + " ";
            }

            // Runs last because it overrides earlier setup: in the alternative design it disables
            // Tips even after the build-flag branches enabled it.
            ChangeInterfaceDesign();
        }

        public void CenterOnChild(IMapSelectListItem item)
        {
            _list.CenterDelayed(item.Widget);
            // The page dot is chosen by the mode's Index stored as the item's value, the same key
            // the PageIndicator is built with.
            _pageIndicator.Select(item.GetValue<GameConfigurationMode>().Index);
        }

        public void Initialize(List<GameConfigurationMode> gameConfigurationModes, int currentModeIndex)
        {
            // With a single mode there is nothing to scroll to, so dragging is turned off.
            _list.enabled = gameConfigurationModes.Count > 1;
            _pageIndicator.Initialize(gameConfigurationModes, currentModeIndex);
        }

        public override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            base.SetOffset(offset, offsetDirection);
            // The panel is refreshed after the offset moves the view, so its clipping and geometry
            // follow the new position.
            _list.panel.InvalidateDelayed();
        }

        private void Center()
        {
            // The centered child's name must parse as an int, the mode index; any other name makes
            // int.Parse throw.
            int index = int.Parse(_centerOnChild.centeredObject.name);
            _pageIndicator.Select(index);
        }

        private void CenterOnChildOnCenter()
        {
            Center();
        }

        private void MapSelectConstructor()
        {
            _centerOnChild.onCenter += centeredObject => CenterOnChildOnCenter();

            // The first geometry update records the height and raises Ready. It then sets the
            // delegate to null, which removes this lambda and any other handlers, and subscribes
            // PanelOnGeometryUpdated so later updates only raise Change.
            _list.panel.onGeometryUpdated += () =>
            {
                _lastWidgetSize = _list.panel.GetViewSize().y;
                OnReady();

                _list.panel.onGeometryUpdated = null;
                _list.panel.onGeometryUpdated += PanelOnGeometryUpdated;
            };
        }

        private void OnChange(int height)
        {
            Change?.Invoke(height);
        }

        private void OnReady()
        {
            Ready?.Invoke();
        }

        private void PanelOnGeometryUpdated()
        {
            float widgetSize = _list.panel.GetViewSize().y;
            // Exact float comparison: for example, heights 540 then 540 raise nothing, while a
            // later 600.7 stores 600.7 and raises Change(600).
            if (widgetSize == _lastWidgetSize)
            {
                return;
            }

            _lastWidgetSize = widgetSize;
            OnChange((int) widgetSize);
        }

        public UILabel VersionLabel => _versionLabel;

        public void Initialize(IList<SystemLanguage> supportedLocalizations, SystemLanguage current)
        {
            List<IDropDownItem<string>> dropDownItems = new List<IDropDownItem<string>>(supportedLocalizations.Count);
            // Returns all pooled drop-down items before creating new ones, so calling Initialize
            // again reuses items instead of adding to them.
            _dropDownItemFactory.PutAll();

            foreach (SystemLanguage localization in supportedLocalizations)
            {
                IStringDropDownItem item = _dropDownItemFactory.Create();

                // The drop-down value is the first part of the language's country code pair;
                // LanguageDropDownOnClicked later receives this value.
                string value = localization.ToCountryCode().First;

                item.Initialize(_languageDropDown.ItemsTransform, value, localization.ToLocalizedString());


                dropDownItems.Add(item);
            }

            // The alternative design opens the list below the drop-down; otherwise it opens above.
            _languageDropDown.Initialize(dropDownItems, Constants.IsAlternativeDesign ? UIPopupList.Position.Below : UIPopupList.Position.Above);

            Couple<string, string> currentLocalizationView = current.ToCountryCode();
            // Shows the current language as selected, using the same code-and-name pair as the
            // items.
            _languageDropDown.Update(currentLocalizationView.First, current.ToLocalizedString());
            _languageDropDown.Obj.Transform.Transform.ChangeLabelFont(LocalizationService.LabelFont);
        }

        public void SetFriendshipButtonNotificationState(bool state)
        {
            _friendshipButtonNotification.enabled = state;
        }

        public void UpdateCoins(long accountCoins)
        {
            _coinsLabelButton.Label.text = accountCoins.ToString();
        }

        /// <summary>
        /// Guest and offline sessions show a text prompt with the logout button's label and no
        /// icon. Email and Facebook sessions hide the Facebook login button, show the email or
        /// Facebook name, and use the logout icon instead of the label. Any other session value
        /// throws.
        /// </summary>
        public void UpdateInfo()
        {
            switch (_options.LastSessionType)
            {
                case SessionType.None:
                    _accountLabel.text = LangResources.Common.Offline;
                    LogOutButton.Label.enabled = true;
                    _logoutIcon.enabled = false;
                    break;
                case SessionType.Guest:
                    _accountLabel.text = LangResources.Messages.Login;
                    LogOutButton.Label.enabled = true;
                    _logoutIcon.enabled = false;
                    break;
                case SessionType.Email:
                    FBLoginButton.gameObject.SetActive(false);
                    _accountLabel.text = _options.UserAuthEmail;
                    LogOutButton.Label.enabled = false;
                    _logoutIcon.enabled = true;
                    break;
                case SessionType.Facebook:
                    FBLoginButton.gameObject.SetActive(false);
                    _accountLabel.text = _options.FacebookName;
                    LogOutButton.Label.enabled = false;
                    _logoutIcon.enabled = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void Close()
        {
            // Closes the drop-down first so its open list does not stay visible once the menu is
            // closed.
            _languageDropDown.Close();
            base.Close();
        }

        public override void Show()
        {
            base.Show();
            // Refreshes the account line each time the menu appears, since the session may have
            // changed while it was hidden.
            UpdateInfo();
        }

        private void ChangeServerButtonOnClicked()
        {
            OnButtonClicked(MainMenuActionType.ChangeServer);
        }

        private void LanguageDropDownOnClicked(string local)
        {
            // Listeners are told about the new code first; the drop-down then shows that
            // language's localized name, resolved from the code.
            OnLocalizationChanged(local);

            string localizedString = global::Planet.Service.Localization.LocalizationService.GetSystemLanguage(local).ToLocalizedString();
            _languageDropDown.Update(local, localizedString);
        }

        /// <summary>
        /// Also called from the constructor. In release builds it disables the button and detaches
        /// the handler; removing a handler that was never attached is a no-op.
        /// </summary>
        public void SetChangeServerButtonStateByDebugBuild()
        {
            if (DeviceInfo.IsDebugBuild)
            {
                _changeServerButton.Enabled = true;
                _changeServerButton.Clicked += ChangeServerButtonOnClicked;
            }
            else
            {
                _changeServerButton.Enabled = false;
                _changeServerButton.Clicked -= ChangeServerButtonOnClicked;
            }
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            // Only the root widget is recorded for offsetting; its children move with it through
            // anchoring.
            return new List<OriginalAnchor> {new OriginalAnchor(_widget)};
        }

        protected void OnButtonClicked(MainMenuActionType actionType)
        {
            if (actionType == MainMenuActionType.Friendship)
            {
                // Opening Friendship hides the notification dot, found by its child name under the
                // button.
                _friendshipButton.transform.Find("Notification").GetComponent<UISprite>().enabled = false;
            }

            _languageDropDown.Close();

            ButtonClicked?.Invoke(actionType);
        }

        protected override void OnEscapePressed()
        {
            _languageDropDown.Close();
            base.OnEscapePressed();
        }

        protected override void UpdateLocalization()
        {
            // Re-anchors label and button after the text changes, since the tips layout follows
            // the label width.
            _tipsButton.Label.text = Planet.Enums.LangResources.Common.Tips;
            _tipsButton.Label.ResetAndUpdateAnchors();
            _tipsButton.ResetAndUpdateAnchors();

            _versionLabel.text = $"{MainMenu.Version} {Constants.ClientVersion}";
            _bonusButton.Label.text = MainMenu.Bonus;

            UpdateInfo();

            // Options and Friends labels are only set in the alternative design; the early return
            // skips them otherwise.
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            _optionsButton.Label.text = Planet.Enums.LangResources.Common.Options;
            _friendshipButton.Label.text = Planet.Enums.LangResources.Friendship.Friends;
        }

        private void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            UILabel bonusButtonLabel = _bonusButton.Label;
            UILabel friendshipButtonLabel = _friendshipButton.Label;
            UILabel dropDownLabel = _languageDropDown.Obj.Transform.Transform.Find("Name").GetComponent<UILabel>();
            UISprite questionMarkButtonLabel = _questionMarkButton.transform.Find("Label").GetComponent<UISprite>();

            // A single colour is applied to the options, question mark, drop-down, friendship and
            // bonus labels in the alternative design.
            Color colorToApply = new Color32(81, 63, 49, 255);

            _optionsButton.Label.color = questionMarkButtonLabel.color = dropDownLabel.color = friendshipButtonLabel.color = bonusButtonLabel.color = colorToApply;
            _tipsButton.Enabled = false;
        }

        private void OnLocalizationChanged(string value)
        {
            LocalizationChanged?.Invoke(value);
        }

        private void WidgetOnClick(GameObject go)
        {
            // Any click on the menu's root widget closes the drop-down, so clicking outside it
            // dismisses the list.
            _languageDropDown.Close();
        }
    }
}
