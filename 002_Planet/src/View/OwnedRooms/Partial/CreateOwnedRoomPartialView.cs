/*
 * Room create-and-edit form with a name input, dropdowns for join access, edit access and game
 * type, and a grid of map templates. Show(room, edit) loads a pRoom into the controls, and each
 * control's handler then writes its change back into that same _currentRoom. The create button
 * raises Saved with it. UpdateLocalization must have built the dropdown dictionaries before Show,
 * because Show looks keys up in them. Template rows arrive through SetTemplateItem before they can
 * be selected. Only one dropdown is open at a time, and a click on the widget closes them all.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.OwnedRooms.List;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector;
using protocol;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.OwnedRooms.Partial
{
    public class CreateOwnedRoomPartialView : View, ICreateOwnedRoomPartialView
    {
        #region Constructor

        public CreateOwnedRoomPartialView(TestableGameObject obj,
            IPoolableFactory<IStringDropDownItem> dropDownItemFactory, ILocalizationService localizationService) : base(
            obj, localizationService)
        {
            _dropDownItemFactory = dropDownItemFactory;

            // Template rows are parented under the grid so that its layout places them.
            _templatesParent = new UnityTransform(_itemsGrid.gameObject);

            EventDelegate.Add(_roomNameInput.onChange, RoomNameInputOnChanged);
            _createButton.Clicked += OnSaved;

            _accessDropDown.Clicked += OnAccessDropDownClicked;
            // Any change in a dropdown's state closes the other two; the state argument is
            // ignored.
            _accessDropDown.DropDownStateChanged += a => CloseDropDowns(_accessDropDown);

            _modifyDropDown.Clicked += OnModifyDropDownClicked;
            _modifyDropDown.DropDownStateChanged += a => CloseDropDowns(_modifyDropDown);

            _gameTypeDropDown.Clicked += OnGameTypeDropDownClicked;
            _gameTypeDropDown.DropDownStateChanged += a => CloseDropDowns(_gameTypeDropDown);

            UIEventListener.Get(_widget.gameObject).onClick += a => WidgetOnClick();

            // Collected so that CloseDropDowns can walk all three.
            _dropDowns = new[] {_accessDropDown, _modifyDropDown, _gameTypeDropDown};

            // Runs once, on the first size change of the list background, to set the grid's column
            // count.
            _listBackground.onChange += ListBackgroundOnChange;

            ChangeInterfaceDesign();
        }

        #endregion

        #region Events

        public event Action<pRoom> Saved;

        #endregion

        #region ICreateOwnedRoomPartialView implementation

        /// <summary>
        /// Does nothing while the view is hidden. With no argument every dropdown closes; otherwise
        /// all but the given one close.
        /// </summary>
        public void CloseDropDowns(DropDown<string> activeDropDown = null)
        {
            if (!IsShown)
            {
                return;
            }

            foreach (var dropDown in _dropDowns)
            {
                if (dropDown != activeDropDown)
                {
                    dropDown.Close();
                }
            }
        }

        public void SetTemplateItem(pMapTemplate mapTemplate, ITemplateListItem templateListItem)
        {
            // Each template id may be added only once: Dictionary.Add throws on a duplicate.
            templateListItem.Initialize(_templatesParent, mapTemplate);

            _templatesDictionary.Add(mapTemplate.id, templateListItem);

            // The closure captures this template's id, so a click selects exactly this row.
            templateListItem.Clicked += () => SelectTemplate(mapTemplate.id);
        }

        public void Show(pRoom room, bool edit)
        {
            Show();

            // Every handler below writes into this room object, which Saved hands out.
            _currentRoom = room;

            _roomNameInput.value = _currentRoom.name;

            // Privileges are cast to EditAccess and keyed by the enum name. A value whose name is
            // not in the dictionary throws KeyNotFoundException.
            var key = ((EditAccess) room.join_privilege).ToString();
            // Sets the access dropdown and applies its limits to the modify dropdown; the next
            // step then shows the room's stored edit privilege.
            SetAccessType(key);

            key = ((EditAccess) room.edit_privilege).ToString();
            _modifyDropDown.Update(key, _accessAndModifyDropDownItems[key]);

            key = room.game_mode.ToGameType().ToString();
            _gameTypeDropDown.Update(key, _gameTypeDropDownItems[key]);
            // The game type is locked while editing, and its label is grayed to match.
            _gameTypeDropDown.Active = !edit;
            _gameModeLabel.color = edit ? Color.gray : Color.white;


            // An unknown template id is only logged, and the previously selected template stays
            // marked.
            if (_templatesDictionary.ContainsKey(room.template_id))
            {
                SelectTemplate(room.template_id);
                _scrollView.CenterDelayed(_templatesDictionary[room.template_id].Widget, true, true);
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.OwnedRooms,
                    $"Missing template with id {room.template_id} in _templatesDictionary");
            }

            // The blocking panel over the template list is active only in edit mode.
            _blockingPanel.cachedGameObject.SetActive(edit);
            _createButton.Label.text = edit ? LangResources.OwnedRooms.Save : LangResources.OwnedRooms.Create;
        }

        #endregion

        #region View overrides

        protected override void UpdateLocalization()
        {
            _roomNameLabel.text = LangResources.Common.Name;
            _accessLabel.text = LangResources.OwnedRooms.AccessType;
            _gameModeLabel.text = LangResources.OwnedRooms.MapType;
            _modifyLabel.text = LangResources.OwnedRooms.Modify;


            // The access and modify dropdowns share one dictionary, so both have the same keys.
            // SetAccessType relies on this when it copies an access key into the modify dropdown.
            _accessAndModifyDropDownItems = new Dictionary<string, string>
            {
                {EditAccess.Private.ToString(), LangResources.OwnedRooms.PrivateAccess},
                {EditAccess.Friends.ToString(), LangResources.OwnedRooms.FriendsAccess},
                {EditAccess.All.ToString(), LangResources.OwnedRooms.All},
            };

            // Keys are GameType names; OnGameTypeDropDownClicked parses them back into pGameMode.
            _gameTypeDropDownItems = new Dictionary<string, string>
            {
                {GameType.Survival.ToString(), GameType.Survival.ToLocalizedString()},
                {GameType.Creative.ToString(), GameType.Creative.ToLocalizedString()},
            };

            // Called before all three dropdowns get new items from the factory.
            _dropDownItemFactory.PutAll();

            InitializeDropDown(_accessDropDown, _accessAndModifyDropDownItems, UIPopupList.Position.Above);
            InitializeDropDown(_modifyDropDown, _accessAndModifyDropDownItems, UIPopupList.Position.Above);
            InitializeDropDown(_gameTypeDropDown, _gameTypeDropDownItems, UIPopupList.Position.Below);
        }

        #endregion

        #region Private methods

        private void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            // Only the alternative design recolors the create button and its label.
            _createButton.defaultColor = new Color32(120, 176, 200, 255);
            _createButton.Label.color = new Color32(255, 255, 255, 150);
        }

        private static pMapPrivilege GetMapPrivilegeByEditAccessString(string itemName)
        {
            // Enum.Parse is case-sensitive and throws on a name that is not an EditAccess member;
            // the result is mapped with ToMapPrivilege.
            return ((EditAccess) Enum.Parse(typeof(EditAccess), itemName)).ToMapPrivilege();
        }

        /// <summary>
        /// Creates one item per dictionary entry, with the key as model and the value as shown
        /// text, then leaves the dropdown closed.
        /// </summary>
        private void InitializeDropDown(DropDown<string> dropDown, Dictionary<string, string> items,
            UIPopupList.Position position)
        {
            var result = new List<IDropDownItem<string>>();

            foreach (var item in items)
            {
                var stringDropDownItem = _dropDownItemFactory.Create();
                stringDropDownItem.Initialize(dropDown.ItemsTransform, item.Key, item.Value, dropDown.LabelColor);
                result.Add(stringDropDownItem);
            }

            dropDown.Initialize(result, position);
            dropDown.Close();
        }

        private void ListBackgroundOnChange()
        {
            // Clearing the handler first makes this run only once.
            _listBackground.onChange = null;

            // Columns that fit the background: for width 700 and cellWidth 160, 700 / 160 = 4.375
            // floors to 4.
            _itemsGrid.maxPerLine = Mathf.FloorToInt(_listBackground.width / _itemsGrid.cellWidth);

            // One-shot handler: once the grid has laid out, the scroll view pins content to the
            // top when it scrolls vertically and centers it otherwise. It then clears every
            // onReposition handler.
            _itemsGrid.onReposition += () =>
            {
                _scrollView.UpdatePosition();

                _scrollView.contentPivot =
                    _scrollView.shouldMoveVertically ? UIWidget.Pivot.Top : UIWidget.Pivot.Center;
                _scrollView.Reset();

                _itemsGrid.onReposition = null;
            };

            _itemsGrid.Reposition();
        }

        private void OnAccessDropDownClicked(string itemName)
        {
            // join_privilege must be set before SetAccessType, which reads it from _currentRoom.
            _currentRoom.join_privilege = GetMapPrivilegeByEditAccessString(itemName);
            SetAccessType(itemName);
            // SetAccessType may have changed the modify dropdown, so edit_privilege is read back
            // from it to keep the room consistent.
            _currentRoom.edit_privilege = GetMapPrivilegeByEditAccessString(_modifyDropDown.Value);
            _accessDropDown.Close();
        }

        private void OnGameTypeDropDownClicked(string itemName)
        {
            // Parses the GameType name into pGameMode with ignoreCase, so pGameMode needs a member
            // with each such name in any casing.
            _currentRoom.game_mode = (pGameMode) Enum.Parse(typeof(pGameMode), itemName, true);
            _gameTypeDropDown.Update(itemName, _gameTypeDropDownItems[itemName]);
            _gameTypeDropDown.Close();
        }

        private void OnModifyDropDownClicked(string itemName)
        {
            _currentRoom.edit_privilege = GetMapPrivilegeByEditAccessString(itemName);
            _modifyDropDown.Update(itemName, _accessAndModifyDropDownItems[itemName]);
            _modifyDropDown.Close();
        }

        private void OnSaved()
        {
            Saved?.Invoke(_currentRoom);
        }

        private void RoomNameInputOnChanged()
        {
            var itemString = _roomNameInput.value.Trim();
            // The room name is stored trimmed, but the input keeps the raw text.
            _currentRoom.name = itemString;
        }

        /// <summary>
        /// The name input takes the new template's name when it is blank or still equals the
        /// previous template's name. With "Castle" selected and shown, picking "Farm" changes it to
        /// "Farm", while a typed "My base" stays. The comparison uses the untrimmed input. The id
        /// must already be in the dictionary.
        /// </summary>
        private void SelectTemplate(int id)
        {
            if (string.IsNullOrEmpty(_roomNameInput.value.Trim()) ||
                _templatesDictionary.ContainsKey(_selectedTemplateId) &&
                _templatesDictionary[_selectedTemplateId].Name == _roomNameInput.value)
            {
                _roomNameInput.value = _templatesDictionary[id].Name;
            }

            if (_templatesDictionary.ContainsKey(_selectedTemplateId))
            {
                _templatesDictionary[_selectedTemplateId].Select(false);
            }

            _templatesDictionary[id].Select(true);
            _selectedTemplateId = id;
            _currentRoom.template_id = id;
        }

        /// <summary>
        /// The modify dropdown is limited by _currentRoom.join_privilege, not by itemName. OWNER
        /// forces modify to the same key and locks it. FRIENDS lowers a higher modify level to the
        /// access key and disables All. ALL enables All again. Any other value is logged. Modify
        /// stays active except for OWNER.
        /// </summary>
        private void SetAccessType(string itemName)
        {
            _accessDropDown.Update(itemName, _accessAndModifyDropDownItems[itemName]);

            switch (_currentRoom.join_privilege)
            {
                case pMapPrivilege.OWNER:
                    _modifyDropDown.Update(itemName, _accessAndModifyDropDownItems[itemName]);
                    _modifyDropDown.Active = false;
                    return;

                case pMapPrivilege.FRIENDS:
                    // Compared by pMapPrivilege's underlying values.
                    if (GetMapPrivilegeByEditAccessString(_modifyDropDown.Value) > _currentRoom.join_privilege)
                    {
                        _modifyDropDown.Update(itemName, _accessAndModifyDropDownItems[itemName]);
                    }

                    _modifyDropDown.GetItemByModel(EditAccess.All.ToString()).Disabled = true;
                    break;

                case pMapPrivilege.ALL:
                    _modifyDropDown.GetItemByModel(EditAccess.All.ToString()).Disabled = false;
                    break;
                default:
                    SLogger.LogError(SLogger.LogComponents.OwnedRooms,
                        "Unsupported join_privilege: " + _currentRoom.join_privilege);
                    break;
            }

            _modifyDropDown.Active = true;
        }

        private void WidgetOnClick()
        {
            CloseDropDowns();
        }

        #endregion

        #region Fields

        [Specify("CreateButton")] private readonly UIButtonAdv _createButton;

        [Specify("NameLabel")] private readonly UILabel _roomNameLabel;

        [Specify("GameModeLabel")] private readonly UILabel _gameModeLabel;

        [Specify("AccessLabel")] private readonly UILabel _accessLabel;

        [Specify("ModifyLabel")] private readonly UILabel _modifyLabel;

        [Specify("NameInput")] private readonly UIInput _roomNameInput;

        [Specify("AccessDropDown", CreateIfMissing = true)] private readonly ArrowDropDown<string> _accessDropDown;

        [Specify("ModifyDropDown", CreateIfMissing = true)] private readonly ArrowDropDown<string> _modifyDropDown;

        [Specify("GameModeDropDown", CreateIfMissing = true)]
        private readonly ArrowDropDown<string> _gameTypeDropDown;

        [Specify("TemplateList/Block")] private readonly UIPanel _blockingPanel;

        [Specify] private readonly UIWidget _widget;

        [Specify("TemplateList")] private readonly UISprite _listBackground;

        [Specify("TemplateList/ScrollView")] private readonly UIScrollViewAdv _scrollView;

        [Specify("TemplateList/ScrollView/Container")]
        private readonly UIGrid _itemsGrid;

        private readonly IPoolableFactory<IStringDropDownItem> _dropDownItemFactory;

        /// <summary>
        /// Used by CloseDropDowns to close every dropdown but the active one.
        /// </summary>
        private readonly ArrowDropDown<string>[] _dropDowns;
        /// <summary>
        /// Template rows keyed by template id, filled by SetTemplateItem.
        /// </summary>
        private readonly Dictionary<int, ITemplateListItem> _templatesDictionary = new Dictionary<int, ITemplateListItem>();

        private readonly ITransform _templatesParent;

        private Dictionary<string, string> _accessAndModifyDropDownItems;

        private pRoom _currentRoom;

        private Dictionary<string, string> _gameTypeDropDownItems;

        /// <summary>
        /// Holds 0 until a template is selected; it is always checked with ContainsKey before use.
        /// </summary>
        private int _selectedTemplateId;

        #endregion
    }
}
