using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools.Extensions;
using Planet.View.Factory;
using Planet.View.Game.HUD.TopButtons;
using Planet.View.Shared.DropDown.DropDownItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.TopButtons
{
    /// <summary>
    /// HUD top buttons (menu, chat, store, help). Passes the view's events and settings through and
    /// builds the chat drop-down: the toggle offers the opposite of the chat's current state,
    /// followed by clear, filter and friendship.
    /// </summary>
    public class TopButtonsController : ViewController, ITopButtonsController
    {
        private readonly ITopButtonsView _view;
        private readonly IPoolableFactory<IChatButtonTypeDropDownItem> _dropDownItemFactory;

        public TopButtonsController(ITopButtonsView view, IPoolableFactory<IChatButtonTypeDropDownItem> dropDownItemFactory)
            : base(view)
        {
            _view = view;
            _dropDownItemFactory = dropDownItemFactory;

            // The chat window starts shown, so the toggle first offers to hide it.
            UpdateChatDropDown(ChatButtonType.Show);
        }

        public event Action<TopButtonsButtonType> ButtonClick
        {
            add { _view.ButtonClick += value; }
            remove { _view.ButtonClick -= value; }
        }

        public event Action<ChatButtonType> DropDownItemClicked
        {
            add { _view.DropDownItemClicked += value; }
            remove { _view.DropDownItemClicked -= value; }
        }

        public event Action<bool> DropDownStateChanged
        {
            add { _view.DropDownStateChange += value; }
            remove { _view.DropDownStateChange -= value; }
        }

        public event Action Ready
        {
            add { _view.Ready += value; }
            remove { _view.Ready -= value; }
        }

        public UISprite ChatButtonsBackground => _view.ChatButtonsBackground;

        public List<Rect> DeadAreas => _view.DeadAreas;

        public Transform HelpButtonsBackground => _view.HelpButtonsBackground;

        public Transform MenuButtonsBackground => _view.MenuButtonsBackground;

        public Transform StoreButtonsBackground => _view.StoreButtonsBackground;

        public void HideDropDown()
        {
            _view.HideDropDown();
        }

        public override IList<IReleasable> Release()
        {
            var result = base.Release();
            result.Add(_dropDownItemFactory);
            // Both the pool and the view are handed back for release.
            result.Add(_view);
            return result;
        }

        public void SetChatFilteredFlag(bool isChatFiltered)
        {
            _view.SetChatFilteredFlag(isChatFiltered);
        }

        public void SetFriendshipNotification(bool state)
        {
            _view.ShowFriendshipNotification(state);
        }

        public void SetGameType(GameType value)
        {
            _view.SetGameType(value);
        }

        public void SetOffset(int offset)
        {
            _view.SetOffset(offset);
        }

        public void SetParentalControl(bool enable)
        {
            _view.SetParentalControl(enable);
        }

        public void SetScale(float scale)
        {
            _view.SetLocalScale(scale);
        }

        public void SetToggleChatButtonIconZRotation(float z)
        {
            _view.SetToggleChatButtonIconZRotation(z);
        }

        /// <summary>
        /// chatButtonType is the chat's state now (Show when the chat is shown).
        /// </summary>
        public void UpdateChatDropDown(ChatButtonType chatButtonType)
        {
            // Items of the previous list go back to the pool first, so none of them may be kept
            // after this call.
            _dropDownItemFactory.PutAll();

            var items = new List<IDropDownItem<ChatButtonType>>
            {
                chatButtonType == ChatButtonType.Show
                    ? CreateItem(ChatButtonType.Hide, LangResources.Common.HideChat)
                    : CreateItem(ChatButtonType.Show, LangResources.Common.ShowChat),
                CreateItem(ChatButtonType.Clear, LangResources.Common.ClearChat),
                CreateItem(ChatButtonType.Filter, LangResources.Common.FilterChat),
                CreateItem(ChatButtonType.Friendship, LangResources.Friendship.Friends)
            };

            // The list always holds four items, with the toggle first.
            _view.SetDropDownListItems(items);
        }

        public void UpdateHudColors(Color color)
        {
            _view.UpdateHudColors(color);
        }

        private IDropDownItem<ChatButtonType> CreateItem(ChatButtonType type, string name)
        {
            var item = _dropDownItemFactory.Create();
            item.Initialize(_view.DropDownTransform, type, name);
            return item;
        }
    }
}
