/*
 * Pairs a Vector2i coordinate with a MemoryStream, which SetContents replaces.
 */
using System.IO;
using Planet.Tools.Map;

namespace Planet.Tools.FileProcessing
{
    public interface IFileContents
    {
        MemoryStream Contents { get; }

        Vector2i Coordinates { get; }

        void SetContents(MemoryStream stream);
    }
}
