/*
 * Pools component objects resolved from a Zenject container, moving them between PoolBase's cache
 * of idle items and its set of active ones. Get takes an idle item or resolves a new one, calls
 * OnGetFromPool and marks it active. Put hands the item back to the base and then calls
 * OnPutToPool. Enumeration covers only active items, while Release destroys the game objects of
 * both idle and active items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenject;
using Zenjector.Interface;

namespace Planet.Tools.Pool
{
    public class GameObjectPool<T> : PoolBase<T>, IEnumerable<T>, IReleasable
        where T : ITestableComponent, IPoolable
    {
        readonly DiContainer _kernel;

        /// <summary>
        /// Returns a new list with idle items first and active items after them, so callers can
        /// change the pool while walking it.
        /// </summary>
        public List<T> All
        {
            get
            {
                List<T> all = new List<T>(Cache);
                all.AddRange(ActiveItems);
                return all;
            }
        }

        public GameObjectPool(DiContainer kernel, uint startCapacity, uint maxCapacity) : base(startCapacity, maxCapacity)
        {
            _kernel = kernel;

            // Pre-filled items get OnPutToPool so they start in the same state as returned ones.
            for (int i = 0; i < startCapacity; i++)
            {
                T obj = _kernel.Resolve<T>();
                obj.OnPutToPool();
                Cache.Add(obj);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ActiveItems.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ActiveItems.GetEnumerator();
        }

        public IList<IReleasable> Release()
        {
            foreach (T testableComponent in All)
            {
                testableComponent.Obj.Destroy();
            }

            return new List<IReleasable>();
        }

        public override T Get()
        {
            bool haveFreeItemInCache = Cache.Count > 0;
            // Cache is a HashSet, so which idle item First returns is not fixed.
            T t = haveFreeItemInCache ? Cache.First() : _kernel.Resolve<T>();

            if (haveFreeItemInCache)
            {
                Cache.Remove(t);
            }

            t.OnGetFromPool();
            OnGet(t);
            return t;
        }

        /// <summary>
        /// Works like Get, but reports through newlyCreated whether the container had to resolve a
        /// new item because the cache was empty.
        /// </summary>
        public T Get(out bool newlyCreated)
        {
            T item;
            if (Cache.Count > 0)
            {
                item = Cache.First();
                Cache.Remove(item);
                newlyCreated = false;
            }
            else
            {
                item = _kernel.Resolve<T>();
                newlyCreated = true;
            }

            item.OnGetFromPool();
            OnGet(item);
            return item;
        }

        public override void Put(T obj)
        {
            // The base either caches the item or, when the cache is at MaxCapacity, destroys it.
            base.Put(obj);
            obj.OnPutToPool();
        }

        protected override void Destroy(T obj)
        {
            // Destroys the underlying game object before the base step runs.
            obj.Obj.Destroy();
            base.Destroy(obj);
        }
    }
}
