/*
 * Declares NBT file handling keyed by coordinate in NbtFiles. It creates files, loads them from a
 * stream, and saves either compressed to a file name or stream, or per directory.
 */
using System.Collections.Generic;
using System.IO;
using Zenjector.Attributes;
using Planet.Tools.Map;

namespace Planet.Tools.FileProcessing
{
    [Wrappable]
    public interface INbtFileProcessor
    {
        Dictionary<Vector2i, NbtFile> NbtFiles { get; }

        NbtFile CreateFile(Vector2i coords = default(Vector2i));

        /// <summary>
        /// pos is a params array, so zero or more coordinates can follow compressed.
        /// </summary>
        void LoadFile(Stream stream, bool compressed, params Vector2i[] pos);

        void SaveCompressedFile(string fileName);

        void SaveCompressedFile(Stream fileStream);

        List<Vector2i> SaveFile(string dirName);

        void Write(int x, int z, byte[] data, int length);
    }
}
