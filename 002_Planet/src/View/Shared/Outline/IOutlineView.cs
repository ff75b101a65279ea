/*
 * Pooled outline object whose only own call anchors it to a transform.
 */
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.Outline
{
    public interface IOutlineView : ITestableComponent, IPoolable, IRuntimeInstantiatedItem
    {
        void SetAnchor(ITransform transform);
    }
}
