/*
 * Describes one saved game: its name, time, difficulty, type and world height, and the level,
 * region, chunk and screenshot file locations. It also has an Exists flag and Init and Delete.
 */
using System;
using Planet.Enums;
using Planet.Service.Singleplayer.Difficulty;
using System.IO;

namespace Planet.Tools.FileProcessing
{
    public interface ISavedGame
    {
        DateTime DateTime { get; }

        DifficultyType Difficulty { get; }
        bool Exists { get; }
        string GameName { get; set; }

        GameType GameType { get; }
        FileInfo LevelFile { get; }
        DirectoryInfo RegionDirectory { get; }
        FileInfo SavedChunks { get; }
        FileInfo Screenshot { get; }
        int WorldHeight { get; }

        void Delete();

        void Init();
    }
}
