/*
 * Describes one save folder: its name, difficulty, world height, game type and the paths of its
 * region folder, level file, chunk file and screenshot inside that folder. Init derives those
 * paths, infers the game type from the parent folder's name and takes the save time from the level
 * file's last write time; the constructors and Delete call it. Equality and hashing use the folder
 * path text alone.
 */
using System;
using System.IO;
using Planet.Enums;
using Planet.Service.Singleplayer.Difficulty;

namespace Planet.Tools.FileProcessing
{
    public class SavedGame : ISavedGame
    {
        private readonly DirectoryInfo _path;

        /// <summary>
        /// Chains to the other constructor, whose Init may infer a game type, and then sets the
        /// given one, so the explicit value wins.
        /// </summary>
        public SavedGame(string path, string gameName, GameType gameType, DifficultyType gameDifficulty, int worldHeight) : this(new DirectoryInfo(path), gameName, gameDifficulty, worldHeight)
        {
            GameType = gameType;
        }
        
        public SavedGame(DirectoryInfo path, string gameName, DifficultyType gameDifficulty, int worldHeight)
        {
            Difficulty = gameDifficulty;
            _path = path;
            GameName = gameName;
            WorldHeight = worldHeight;

            Init();
        }

        public DateTime DateTime { get; private set; }

        public DifficultyType Difficulty { get; }

        public bool Exists => _path.Exists;

        public string GameName { get; set; }

        public GameType GameType { get; private set; }

        public FileInfo LevelFile { get; private set; }

        public DirectoryInfo RegionDirectory { get; private set; }

        public FileInfo SavedChunks { get; private set; }

        public FileInfo Screenshot { get; private set; }

        public int WorldHeight { get; }
        
        public void Delete()
        {
            _path.Delete(true);

            Init();
        }

        public void Init()
        {
            RegionDirectory = new DirectoryInfo(Path.Combine(_path.ToString(), "region"));
            LevelFile = new FileInfo(Path.Combine(_path.ToString(), "level.dat"));
            SavedChunks = new FileInfo(Path.Combine(_path.ToString(), "saved.chk"));
            Screenshot = new FileInfo(Path.Combine(_path.ToString(), "screen.png"));

            // A parent folder named creative in any letter case gives creative mode; any other
            // existing parent gives survival. When the folder is missing, GameType keeps its
            // previous value.
            if (_path.Exists && _path.Parent != null)
            {
                GameType = _path.Parent.Name.ToLower() == "creative" ? GameType.SingleplayerCreative : GameType.SingleplayerSurvival;
            }

            // Without a level file, DateTime keeps its previous value, which is the default on a
            // new instance.
            if (LevelFile.Exists)
            {
                DateTime = LevelFile.LastWriteTime;
            }
        }

        /// <summary>
        /// A folder counts as a save only when it holds both a level.dat file and a region
        /// subfolder.
        /// </summary>
        public static bool CheckIsCorrect(DirectoryInfo directoryInfo)
        {
            var levelFile = new FileInfo(Path.Combine(directoryInfo.ToString(), "level.dat"));
            var regionDirectory = new DirectoryInfo(Path.Combine(directoryInfo.ToString(), "region"));
            return regionDirectory.Exists && levelFile.Exists;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base one.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SavedGame)obj);
        }

        public override int GetHashCode()
        {
            // The hash comes from the path string, as equality compares path strings.
            return _path?.ToString()?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return _path.ToString();
        }

        protected bool Equals(SavedGame other)
        {
            // Plain string comparison: the same folder written two ways, such as with a trailing
            // separator, counts as two different saves.
            return Equals(_path.ToString(), other._path.ToString());
        }
    }
}
