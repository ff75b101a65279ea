/*
 * Keeps at most one pooled item per key, on top of PoolableFactory. Create(key) returns the item
 * already mapped to that key, or takes a new one from the pool and records it. Put(key) returns
 * the item to the pool and forgets the key. The keyless Create and Put overrides log an error but
 * still run. The keyless Put also drops any key that maps to the item, so the map does not keep
 * pointing at a returned item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenjector.Interface;

namespace Planet.View.Factory
{
  class DictionaryPoolableFactory<TKey, TValue> : PoolableFactory<TValue>, IDictionaryPoolableFactory<TKey, TValue> where TValue : class, ITestableComponent, Tools.Pool.IPoolable, IReleasable
  {
    public DictionaryPoolableFactory(Zenject.DiContainer container) : base(container)
    {
    }

    private readonly Dictionary<TKey, TValue> _poolDictionary = new Dictionary<TKey, TValue>();

    public TValue Create(TKey key)
    {
      TValue item;

      // A repeated key reuses the same instance after calling its OnPutToPool, so two Create calls
      // with one key give back one object.
      if (_poolDictionary.ContainsKey(key))
      {
        item = _poolDictionary[key];
        item.OnPutToPool();
      }
      else
      {
        item = base.Create();
        _poolDictionary.Add(key, item);
      }

      return item;
    }

    public void Put(TKey key)
    {
      TValue item;

      // A key with no mapped item is ignored.
      if (!_poolDictionary.TryGetValue(key, out item))
      {
        return;
      }

      base.Put(item);
      _poolDictionary.Remove(key);
    }

    public override void PutAll()
    {
      // The map is emptied before the base returns the pooled items, so no key outlives PutAll.
      _poolDictionary.Clear();

      base.PutAll();
    }

    [Obsolete]
    public override TValue Create()
    {
      Tools.SLogger.LogError("Don't use this method in DictionaryPoolableFactory");

      return base.Create();
    }

    [Obsolete]
    public override void Put(TValue item)
    {
      Tools.SLogger.LogError("Don't use this method in DictionaryPoolableFactory");

      var temp = _poolDictionary.FirstOrDefault(kv => kv.Value.Equals(item));
      if (temp.Value != null)
      {
        _poolDictionary.Remove(temp.Key);
      }

      base.Put(item);
    }
  }
}
