/*
 * Value type pairing a log block id and its metadata with a leaf block id and its metadata, each
 * stored as one byte.
 */
using Planet.Tools;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public struct TreeData
    {
        #region Fields

        public byte TreeLogId;
        public byte LogMetadata;
        public byte LeafId;
        public byte LeafMetadata;

        #endregion

        #region Constructors and Destructors

        public TreeData(byte treeLogId, byte logMetadata, byte leafId, byte leafMetadata)
        {
            TreeLogId = treeLogId;
            LogMetadata = logMetadata;
            LeafId = leafId;
            LeafMetadata = leafMetadata;
        }

        #endregion
    }
}
