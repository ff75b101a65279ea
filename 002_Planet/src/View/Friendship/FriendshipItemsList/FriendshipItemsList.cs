/*
 * Shows a user list and keeps a map from user id to the created list item, so selection,
 * notifications and action buttons can find an item by its user. The map is filled in CreateItem
 * and trimmed together with PutFirst, PutLast and PutAll, so it holds only items that are
 * currently built. Clear starts the spinner and SetModel stops it. A clicked item's UserInfo and
 * action are passed on through Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.Friendship;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory.FriendshipListItemFactory;
using Planet.View.FriendshipListItem.Friendship;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Shared.SpinnerView;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Friendship.FriendshipItemsList
{
  internal class FriendshipItemsList : ItemsList<IFriendshipListItem, IFriendshipItemsListViewModel>, IFriendshipItemsList
  {
    public FriendshipItemsList(TestableGameObject obj, IFriendshipListItemFactory listItemFactory, ITestableGameObjectEventService testableGameObjectEventService) :
      base(obj, listItemFactory, testableGameObjectEventService)
    {
      _spinner.Stop();
    }

    [Specify("Label")] private UILabel _label;

    [Specify("Spinner")]private ISpinner _spinner;

    public event Action<UserInfo, FriendshipAction> Clicked;

    public bool WasActionPerformedOnSelectedItem
    {
      // False when nothing is selected.
      get { return _currentlySelectedListItem != null && _currentlySelectedListItem.ActionPerformed; }
    }

    /// <summary>
    /// Maps user id to created item; the Add in CreateItem throws if the same id is created twice
    /// while still present.
    /// </summary>
    private Dictionary<long, IFriendshipListItem> _items = new Dictionary<long, IFriendshipListItem>();

    private IFriendshipListItem _currentlySelectedListItem;

    public void Clear()
    {
      PutAll();

      _spinner.Start();

      _label.text = null;
    }

    private IFriendshipListItem GetItemByUserId(long userId)
    {
      if (!_items.ContainsKey(userId))
      {
        return null;
      }

      return _items[userId];
    }

    public bool SelectUser(long userId)
    {
      // A user missing from the model clears the selection and returns false.
      if (!Model.Contains(userId))
      {
        _currentlySelectedListItem = null;
        return false;
      }

      _currentlySelectedListItem = GetItemByUserId(userId);
      // The item may not be built yet, so the list scrolls to the user's model index and the
      // lookup is repeated.
      if (_currentlySelectedListItem == null)
      {
        ScrollToItemWithIndex(Model.GetIndexOfUserId(userId));
        _currentlySelectedListItem = GetItemByUserId(userId);
      }

      // Every built item is selected or deselected, and only the selected one is centered, and
      // only if it lies outside the visible panel.
      foreach (var item in _items)
      {
        var isSelect = (item.Key == userId);

        item.Value.Select(isSelect);

        if (isSelect && ScrollView.panel.IsVisible(item.Value.Obj.Transform.Position) == false)
        {
          ScrollView.Center(item.Value.Widget, false, true);
        }
      }

      return true;
    }

    public void ShowUserNotification(long userId)
    {
      var item = GetItemByUserId(userId);
      if (item != null)
      {
        item.ShowNotification();
      }
    }

    public void DisableActionButtons()
    {
      // Does nothing when no user is selected or when the selected user's item is not built.
      if (Model.SelectedUser == null)
      {
        return;
      }

      var item = GetItemByUserId(Model.SelectedUser.Id);
      if (item != null)
      {
        item.DisableActionButtons();
      }
    }

    public override void SetModel(IFriendshipItemsListViewModel itemsListViewModel, bool resetPosition = true)
    {
      base.SetModel(itemsListViewModel, resetPosition);

      if (itemsListViewModel.Items.Count == 0)
      {
        // An empty result says no users were found when the filter has the Search flag, and that
        // the list is empty otherwise.
        _label.text = itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.Search) ?
          LangResources.Friendship.UsersNotFound :
          LangResources.Common.EmptyHere;
      }
      else
      {
        _label.text = string.Empty;
      }

      // Stops the spinner that Clear started.
      _spinner.Stop();
    }

    //базовый метод ItemList не удаляет префабы, а возвращает их в GameObjectPool
    public override void PutAll()
    {
      // The id map is cleared before the base returns the items, so no id points at a pooled item.
      _items.Clear();

      base.PutAll();
    }

    #region callbacks
    private void ListItemOnClicked(IFriendshipListItem friendshipListItem, FriendshipAction friendshipAction)
    {
      OnClicked(friendshipListItem.GetValue<UserInfo>(), friendshipAction);
    }

    #endregion

    protected override IFriendshipListItem CreateItem(Couple<string, object> item, bool putToTop)
    {
      IFriendshipListItem listItem = base.CreateItem(item, putToTop);

      // item.Second must be a UserInfo, since the cast throws otherwise.
      _items.Add(((UserInfo)item.Second).Id, listItem);

      return listItem;
    }

    protected override void PutFirst(int count)
    {
      //из-за завязки всех компонентов списка юзеров на идентификаторы юзеров
      //явно не стоит хранить в структуре данных эл-ты, отсуствующие в модели
      //это нужно для МЕТОДА ScrollToBottom
      _items = _items.Skip(count).ToDictionary(t => t.Key, t => t.Value);

      base.PutFirst(count);
    }

    protected override void PutLast(int count)
    {
      //из-за завязки всех компонентов списка юзеров на идентификаторы юзеров
      //явно не стоит хранить в структуре данных эл-ты, отсуствующие в модели
      _items = _items.Take(_items.Count - count).ToDictionary(t => t.Key, t => t.Value);

      base.PutLast(count);
    }

    protected override void SubscribeListItem(IFriendshipListItem listItem)
    {
      // Each item is subscribed so that its clicks come back through ListItemOnClicked carrying
      // the item's UserInfo.
      listItem.Clicked += ListItemOnClicked;
    }

    private void OnClicked(UserInfo userInfo, FriendshipAction friendshipAction)
    {
      var handler = Clicked;
      if (handler != null) handler(userInfo, friendshipAction);
    }
  }
}
