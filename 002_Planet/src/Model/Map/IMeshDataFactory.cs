/*
 * Creates mesh data with an optional starting vertex count and can resize for a maximum chunk
 * count.
 */
namespace Planet.Model.Map
{
    public interface IMeshDataFactory
    {
        IMeshData Create(int vertexCount = 0);
        void Resize(uint maxChunkCount);
    }
}
