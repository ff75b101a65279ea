/*
 * Acts as a block registry indexed by numeric id or by name. It exposes a count, an id presence
 * check and shared atlas resources.
 */
using Planet.Model.Atlas;

namespace Planet.Model.Map.Block
{
    public interface IBlockSet
    {
        Block this[int id] { get; }
        Block this[string name] { get; }
        
        IAtlasResources AtlasResources { get; }
        int BlocksCount { get; }

        bool IsPresent(int id);
        void SetMap(IMap map);
    }
}
