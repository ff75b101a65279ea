/*
 * Keeps the saved game in a static property shared by every subclass, and maps world chunk
 * coordinates to region files named "/r.X.Z.mcr". Init must run before any subclass reads
 * SavedGame.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using System.IO;
using Zenjector.Interface;

namespace Planet.Tools.FileProcessing
{
    public class FileBase
    {
        protected static ISavedGame SavedGame { get; private set; }

        public static Vector2i GetFileCoords(Vector2i coords)
        {
            // An arithmetic shift by five floors toward negative infinity, e.g. (-1, 40) becomes
            // (-1, 1).
            return new Vector2i(coords.X >> 5, coords.Z >> 5);
        }

        public static string GetFileName(Vector2i fileCoords)
        {
            return string.Format("/r.{0}.{1}.mcr", fileCoords.X, fileCoords.Z);
        }

        public static void Init(ISavedGame savedGame)
        {
            SavedGame = savedGame;
        }

        protected FileContents LoadFile(string filePath)
        {
            // A missing file yields contents whose stream is null and whose coordinates are (0,0).
            var fileContents = new FileContents(File.Exists(filePath) ? File.ReadAllBytes(filePath) : null, Vector2i.Zero);
            return fileContents;
        }
    }
}
