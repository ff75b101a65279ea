/*
 * Keeps the two sets that every pool shares: ActiveItems for handed-out objects and Cache for idle
 * ones, up to MaxCapacity. Subclasses create objects in Get and call OnGet to mark them active.
 * Put moves an object back into the cache, or destroys it when the cache is full.
 */
using System;
using System.Collections.Generic;

namespace Planet.Tools.Pool
{
    public abstract class PoolBase<T>
    {
        protected uint MaxCapacity;
        protected uint StartCapacity;
        /// <summary>
        /// Count reports only these handed-out objects, not idle ones.
        /// </summary>
        protected readonly HashSet<T> ActiveItems = new HashSet<T>();
        protected readonly HashSet<T> Cache = new HashSet<T>();
        public int Count => ActiveItems.Count;

        protected PoolBase(uint startCapacity, uint maxCapacity)
        {
            if (startCapacity > maxCapacity)
            {
                throw new ArgumentException(@"Start capacity larger than maximum capacity");
            }

            StartCapacity = startCapacity;
            MaxCapacity = maxCapacity;
        }

        public abstract T Get();

        public virtual void Put(T obj)
        {
            // A second Put of the same idle item is logged and ignored, so it cannot be cached
            // twice or destroyed.
            if (Cache.Contains(obj))
            {
                SLogger.LogWarning(() => $"Cache already contains {obj}");
                return;
            }

            ActiveItems.Remove(obj);


            // For example, with MaxCapacity 10 and 10 idle items, the next Put destroys the object
            // instead of caching it.
            if (Cache.Count < MaxCapacity)
            {
                Cache.Add(obj);
            }
            else
            {
                Destroy(obj);
            }
        }

        public void PutAll()
        {
            // Copied first because Put removes items from ActiveItems while the loop runs.
            List<T> objs = new List<T>(ActiveItems);
            for (int i = 0; i < objs.Count; i++)
            {
                Put(objs[i]);
            }
        }

        /// <summary>
        /// Stops tracking an object without caching or destroying it.
        /// </summary>
        public void RemoveActiveItem(T obj)
        {
            ActiveItems.Remove(obj);
        }

        /// <summary>
        /// Only changes the limit for later Puts, and idle items already over it stay.
        /// StartCapacity is lowered to match when it exceeds the new limit.
        /// </summary>
        public void Resize(uint newCapacity)
        {
            MaxCapacity = newCapacity;
            if (StartCapacity > MaxCapacity)
            {
                StartCapacity = MaxCapacity;
            }
        }

        protected virtual void Destroy(T obj)
        {
        }

        protected void OnGet(T obj)
        {
            ActiveItems.Add(obj);
        }
    }
}
