/*
 * A GenLayerZoom under another type name that adds no behaviour of its own.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public class GenLayerFuzzyZoom : GenLayerZoom
    {
        public GenLayerFuzzyZoom(long seed, GenLayer parent) : base(seed, parent)
        {
        }
    }
}
