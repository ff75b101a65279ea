/*
 * Adds the OnGetFromPool and OnPutToPool hooks to a releasable, runtime-instantiated item.
 */
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.Tools.Pool
{
    public interface IPoolable : IRuntimeInstantiatedItem, IReleasable, ITestableComponent
    {
        void OnGetFromPool();

        void OnPutToPool();
    }
}
