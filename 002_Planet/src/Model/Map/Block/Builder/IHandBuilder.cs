/*
 * Produces a tool mesh and offers a call to refresh the skin.
 */
namespace Planet.Model.Map.Block.Builder
{
    public interface IHandBuilder
    {
        IMeshData BuildTool();
        void UpdateSkin();
    }
}
