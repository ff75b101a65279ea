/*
 * Builds a chunklet's mesh and hands the result back through a callback instead of a return value.
 */
namespace Planet.Model.Map.Block.Builder
{
    public interface IChunkletBuilder
    {
        void Build(IChunklet chunklet, System.Action<IMeshData, IChunklet, bool> callback, bool onlyLight = false, bool isPriority = false);
    }
}
