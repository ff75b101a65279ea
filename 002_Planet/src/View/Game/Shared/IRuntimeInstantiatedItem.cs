using Zenjector.Interface;

namespace Planet.View.Game.Shared
{
    /// <summary>
    /// Object created from a prefab while the game runs (list rows, icons, pooled world objects);
    /// releasing it destroys its game object.
    /// </summary>
    public interface IRuntimeInstantiatedItem : ITestableComponent, IReleasable
    {
    }
}
