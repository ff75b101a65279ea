namespace Planet.Model.Map
{
    /// <summary>
    /// Measures of the loaded world map.
    /// </summary>
    public class Map
    {
        /// <summary>
        /// How many chunklets stack up in one chunk column: the world height over the chunklet
        /// height, for example 128 / 16 = 8. It follows Chunk.InitHeight.
        /// </summary>
        public static int MaxChunkletY => Chunk.SIZE_Y >> Chunklet.SizeYBits;

        /// <summary>
        /// One above the highest block: y runs from 0 to MaxBlockY - 1.
        /// </summary>
        public static int MaxBlockY => Chunk.SIZE_Y;
    }
}
