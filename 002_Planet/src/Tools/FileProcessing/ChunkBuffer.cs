/*
 * Collects one chunk's bytes in memory and, when the stream is closed, hands them to the parent
 * NbtFileProcessor with the chunk's X and Z.
 */
using System.IO;
using Planet.Tools.Map;

namespace Planet.Tools.FileProcessing
{
    public class ChunkBuffer : MemoryStream
    {
        #region Variables

        private readonly int _x;
        private readonly int _z;
        private readonly NbtFileProcessor _parent;
        #endregion

        #region Constructors

        public ChunkBuffer(Vector2i pos, NbtFileProcessor parent) : base(8096)
        {
            _x = pos.X;
            _z = pos.Z;
            _parent = parent;
        }
        #endregion

        #region Methods

        public override void Close()
        {
            // GetBuffer can be longer than the written data, so Length bounds what Write receives.
            _parent.Write(_x, _z, GetBuffer(), (int)Length);
            base.Close();
        }
        #endregion
    }
}
