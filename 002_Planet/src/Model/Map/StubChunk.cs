using Planet.Tools.Map;

namespace Planet.Model.Map
{
    /// <summary>
    /// Stands for a chunk that is not loaded: it holds no blocks, reads as stub blocks and ignores
    /// writes.
    /// </summary>
    public class StubChunk : Chunk
    {
        public StubChunk(Vector2i pos) : base(pos)
        {
        }

        public override bool IsStub => true;
    }
}
