/*
 * Creates sign text meshes from strings and puts them back either one at a time or all of a
 * chunklet's at once. It is releasable.
 */
using Planet.View.Map;
using Zenjector.Interface;

namespace Planet.Model.Map
{
    public interface ITextMeshGameObjectFactory : IReleasable
    {
        ITextMeshGameObject CreateSignTextMesh(string text);
        void PutAllFromChunklet(IChunklet chunklet);
        void PutGameObject(ITextMeshGameObject textMesh);
    }
}
