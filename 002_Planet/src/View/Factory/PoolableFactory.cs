/*
 * Serves GenericFactory's Create from a GameObjectPool of T, so created items can be handed back
 * with Put or PutAll and reused. Enumeration goes through the pool. Releasing the factory lists
 * each item in the pool's All collection.
 */
using System.Collections;
using System.Collections.Generic;
using Planet.Tools.Pool;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.Factory
{
  public class PoolableFactory<T> : GenericFactory<T>, IPoolableFactory<T> where T : class, ITestableComponent, IPoolable, IReleasable
  {
    public PoolableFactory(Zenject.DiContainer container) : base(container)
    {
      _itemPool = new GameObjectPool<T>(container, 0u, 40u);
    }

    private readonly GameObjectPool<T> _itemPool;

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public IEnumerator<T> GetEnumerator()
    {
      return _itemPool.GetEnumerator();
    }

    public override T Create()
    {
      return _itemPool.Get();
    }

    public virtual void Put(T item)
    {
      _itemPool.Put(item);
    }

    public virtual void PutAll()
    {
      _itemPool.PutAll();
    }

    /// <summary>
    /// new hides the base Resize, so a call made through a GenericFactory reference does not reach
    /// this pool.
    /// </summary>
    public new void Resize(uint newMaxCapacity)
    {
      _itemPool.Resize(newMaxCapacity);
    }

    IList<IReleasable> IReleasable.Release()
    {
      var list = new List<IReleasable>();
      // Unlike ListItemFactory, which lists its pool, this release lists the pooled items
      // themselves.
      foreach (var temp in _itemPool.All)
      {
        list.Add(temp);
      }

      return list;
    }
  }
}
