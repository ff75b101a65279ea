/*
 * Pools plain objects that come either from a Zenject container or from a factory delegate. No
 * lifecycle callbacks are called on get or put. Items beyond the cache limit go to the base
 * Destroy, which is not overridden here, so they are simply dropped.
 */
using System;
using System.Linq;
using Zenject;

namespace Planet.Tools.Pool
{
    public class InterfacePool<T> : PoolBase<T>
    {
        private readonly DiContainer _diContainer;
        protected readonly Func<T> FactoryMethod;

        public InterfacePool(DiContainer diContainer, uint startCapacity, uint maxCapacity) : base(startCapacity, maxCapacity)
        {
            _diContainer = diContainer;

            for (int i = 0; i < startCapacity; i++)
            {
                T obj = _diContainer.Resolve<T>();
                Cache.Add(obj);
            }
        }

        /// <summary>
        /// This constructor never sets the container, so every item, both here and later, comes
        /// from factoryMethod.
        /// </summary>
        public InterfacePool(uint startCapacity, uint maxCapacity, Func<T> factoryMethod) : base(startCapacity, maxCapacity)
        {
            FactoryMethod = factoryMethod;

            for (int i = 0; i < startCapacity; i++)
            {
                T obj = _diContainer != null ? _diContainer.Resolve<T>() : FactoryMethod();
                Cache.Add(obj);
            }
        }


        public override T Get()
        {
            T t;
            if (Cache.Count > 0)
            {
                t = Cache.First();
                Cache.Remove(t);
            }
            else
            {
                // An empty cache means a new item is created, so Get always returns an object
                // rather than waiting or failing.
                t = _diContainer != null ? _diContainer.Resolve<T>() : FactoryMethod();
            }

            OnGet(t);

            return t;
        }

        /// <summary>
        /// Discards all idle items without calling Destroy and refills the cache to StartCapacity.
        /// Active items stay tracked.
        /// </summary>
        public void Recreate()
        {
            Cache.Clear();
            for (int i = 0; i < StartCapacity; i++)
            {
                T obj = _diContainer != null ? _diContainer.Resolve<T>() : FactoryMethod();
                Cache.Add(obj);
            }
        }
    }
}
