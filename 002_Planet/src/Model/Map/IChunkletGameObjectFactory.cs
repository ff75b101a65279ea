/*
 * Creates the scene object for a chunklet and can resize to a radius. It is also releasable
 * through IReleasable.
 */
using Planet.View.Map;
using Zenjector.Interface;

namespace Planet.Model.Map
{
    public interface IChunkletGameObjectFactory : IReleasable
    {
        IChunkletGameObject CreateChunkletGameObject(IChunklet chunklet);
        void Resize(int radius);
    }
}
