/*
 * Declares a layer that returns an int array for an area given by x, y, width and height.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public interface IGenLayer
    {
        int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight);
    }
}
