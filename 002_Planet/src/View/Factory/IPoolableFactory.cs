using Zenjector.Interface;

using System.Collections.Generic;
using Planet.Tools.Pool;

namespace Planet.View.Factory
{
    /// <summary>
    /// Pool of reusable items. Items handed back with Put go back into the pool for reuse, and
    /// enumerating visits the items that are active.
    /// </summary>
    public interface IPoolableFactory<T> : IGenericFactory<T>, IReleasable, IEnumerable<T> where T : class, IPoolable, ITestableComponent, IReleasable
    {
        /// <summary>
        /// Puts item.
        /// </summary>
        void Put(T item);

        /// <summary>
        /// Puts all active items.
        /// </summary>
        void PutAll();

        /// <summary>
        /// Resize pool.
        /// </summary>
        /// <param name="newMaxCapacity">New max items in pool.</param>
        void Resize(uint newMaxCapacity);
    }
}
