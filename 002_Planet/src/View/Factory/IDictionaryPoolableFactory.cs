using Planet.Tools.Pool;
using Zenjector.Interface;

namespace Planet.View.Factory
{
    /// <summary>
    /// Pool keyed by a value. Create and Put with the same key pair up, so every created item
    /// should be returned with its own key.
    /// </summary>
    internal interface IDictionaryPoolableFactory<in TKey, TValue> : IPoolableFactory<TValue> where TValue : class, ITestableComponent, IPoolable, IReleasable
    {
        /// <summary>
        /// Creates item.
        /// </summary>
        /// <param name="key">Specific key of the dictionary.</param>
        TValue Create(TKey key);

        /// <summary>
        /// Puts item.
        /// </summary>
        /// <param name="key">Specific key of the dictionary.</param>
        void Put(TKey key);
    }
}
