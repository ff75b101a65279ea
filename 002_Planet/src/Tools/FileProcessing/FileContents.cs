/*
 * Pairs a file's bytes, wrapped in a MemoryStream, with its region coordinates; null bytes leave
 * the stream unset.
 */
using Planet.Tools.Map;
using System.IO;

namespace Planet.Tools.FileProcessing
{
    public class FileContents : IFileContents
    {
        public FileContents(byte[] contents, Vector2i fileCoords)
        {
            Coordinates = fileCoords;

            if (contents != null)
            {
                Contents = new MemoryStream(contents);
            }
        }

        public FileContents()
        {
        }

        /// <summary>
        /// Null when no bytes were given, so callers check it before reading.
        /// </summary>
        public MemoryStream Contents { get; protected set; }

        public Vector2i Coordinates { get; private set; }

        public void SetContents(MemoryStream stream)
        {
            Contents = stream;
        }
    }
}
