using Planet.Tools.Map;

namespace Planet.Model.Map
{
    /// <summary>
    /// Stands for a chunklet of a chunk that is not loaded, or above or below the world, so that
    /// marking it dirty does nothing.
    /// </summary>
    public class StubChunklet : Chunklet
    {
        public StubChunklet(Vector3i position) : base(position)
        {
        }

        public override bool IsStub => true;
    }
}
