/*
 * Hands out list items from a GameObjectPool and tracks the ones in use in a linked list.
 * CreateListItem takes an item, files it at the head or tail of that list and initializes it.
 * PutFirst and PutLast return items from either end, and PutAll returns them all. Enumeration
 * walks only the active items, while Count reports the pool's own Count.
 */
using System.Collections;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Tools;
using Planet.Tools.Pool;
using Planet.View.Game.Shared.ListItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Factory
{
  public abstract class ListItemFactory<T> : IListItemFactory<T> where T : IListItem
  {
    protected ListItemFactory(Zenject.DiContainer container)
    {
      Container = container;
      _listItemPool = new GameObjectPool<T>(Container, 5u, 40u);
    }

    private readonly GameObjectPool<T> _listItemPool;

    protected readonly Zenject.DiContainer Container;

    private readonly LinkedList<T> _activeItems = new LinkedList<T>();

    public virtual int Count
    {
      get { return _listItemPool.Count; }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _activeItems.GetEnumerator();
    }

    public virtual IEnumerator<T> GetEnumerator()
    {
      return _activeItems.GetEnumerator();
    }

    public virtual T CreateListItem(ITransform parent, string name, string text, object value, FontType fontType, UIScrollView uiScrollView, int itemsWidth, bool putToTop = false)
    {
      // putToTop files the item at the head of _activeItems instead of the tail, which decides
      // whether a later PutFirst or PutLast returns it.
      var listItem = putToTop ? GetTop() : Get();
      listItem.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);
      
      return listItem;
    }

    public virtual void PutAll()
    {
      _activeItems.Clear();
      _listItemPool.PutAll();
    }

    public virtual void PutFirst(int count)
    {
      // A count larger than the active list is reported through SLogger, and the loop bound is
      // also clamped against the active count by MathU.ClampMax.
      CheckCount(count);

      for (int i = 0, length = MathU.ClampMax(count, _activeItems.Count); i < length; i++)
      {
        // Each step returns the current head item to the pool, then unlinks it; with five active
        // items, PutFirst(2) leaves the three that were filed last.
        _listItemPool.Put(_activeItems.First.Value);
        _activeItems.RemoveFirst();
      }
    }

    public virtual void PutLast(int count)
    {
      CheckCount(count);

      for (int i = 0, length = MathU.ClampMax(count, _activeItems.Count); i < length; i++)
      {
        // Mirrors PutFirst from the tail end.
        _listItemPool.Put(_activeItems.Last.Value);
        _activeItems.RemoveLast();
      }
    }

    /// <summary>
    /// Only the pool itself is listed for release, not the individual items.
    /// </summary>
    public IList<IReleasable> Release()
    {
      return new List<IReleasable>
      {
        _listItemPool,
      };
    }

    private void CheckCount(int count)
    {
      if (count > _activeItems.Count)
      {
        SLogger.LogException(new System.IndexOutOfRangeException(string.Format("count:{0} > _activeItems.Count:{1}", count, _activeItems.Count)), true);
      }
    }

    private T Get()
    {
      var listItem = _listItemPool.Get();
      _activeItems.AddLast(listItem);
      return listItem;
    }

    private T GetTop()
    {
      var listItem = _listItemPool.Get();
      _activeItems.AddFirst(listItem);
      return listItem;
    }
  }
}
