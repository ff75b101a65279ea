/*
 * Loads and saves the level settings file, an NBT tree whose Data compound holds the build
 * version, generator version, difficulty, height, time, seed and the Player compound. Load reads
 * the file through the NBT processor and pushes each value into the difficulty, time, seed,
 * weather, chunk-provider and player services, with defaults for the optional tags. Save reuses
 * the processor's tree at key (0,0), updates or adds each tag, and writes the whole tree
 * gzip-compressed to the level file path.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Singleplayer.ChunkContent;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tools;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Tools.FileProcessing
{
    public class Level : FileBase, ILevel, IReleasable
    {
        private readonly IGameDifficulty _gameDifficulty;
        private readonly IChunkProviderSettings _chunkProviderSettings;
        private readonly INbtFileProcessor _nbtFileProcessor;
        private readonly IToolsService _toolsService;

        /// <summary>
        /// Set only by Load; it holds the stream that was passed to the processor.
        /// </summary>
        private FileContents _fileContents;

        /// <summary>
        /// Load fills this from Data/Height, or uses 256 when that tag is absent; Save writes 128
        /// instead when the value is zero or negative.
        /// </summary>
        public int WorldHeight { get; private set; }

        public Level(IToolsService toolsService, INbtFileProcessor nbtFileProcessor,
            IGameDifficulty gameDifficulty, IChunkProviderSettings chunkProviderSettings)
        {
            _toolsService = toolsService;
            _nbtFileProcessor = nbtFileProcessor;
            _gameDifficulty = gameDifficulty;
            _chunkProviderSettings = chunkProviderSettings;
        }

        public string BuildVersion { get; private set; }

        public bool Exist
        {
            // Reads the shared SavedGame, so FileBase.Init must have run first.
            get { return SavedGame.LevelFile.Exists; }
        }

        public string GeneratorVersion { get; private set; }

        public void Load(ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder,
            IWeatherService weatherService)
        {
            SLogger.Log(SLogger.LogComponents.IO, () => "Start load level", false);

            // When the file is missing, the stream is null and the processor's LoadFile returns
            // without loading, keeping whatever trees it already held.
            _fileContents = LoadFile(SavedGame.LevelFile.FullName);

            _nbtFileProcessor.LoadFile(_fileContents.Contents, true, Vector2i.Zero);

            // The level tree has no Level/xPos or Level/zPos, so NbtFile.Coords places it under
            // the key (0,0).
            var nbtFile = _nbtFileProcessor.NbtFiles[Vector2i.Zero];
            var playerCompound = nbtFile.RootTag.Query<NbtCompound>("//Data/Player");
            var tagCompound = nbtFile.RootTag.Query<NbtCompound>("//Data");
            // BuildVersion, Time and RandomSeed are read with no fallback, unlike
            // GeneratorVersion, Difficulty and Height.
            BuildVersion = tagCompound.Get<NbtString>("BuildVersion").Value;

            if (nbtFile.Contains<NbtString>("//Data/GeneratorVersion"))
            {
                GeneratorVersion = tagCompound.Get<NbtString>("GeneratorVersion").Value;
            }
            else
            {
                // A file without the tag counts as "v1", and Save writes this value back.
                GeneratorVersion = "v1";
            }

            //set difficulty
            if (tagCompound.Tags.Exists(t => t.Query<NbtInt>("/Difficulty") != null))
            {
                // The stored int is cast straight to DifficultyType; Save stores the enum back as
                // an int, so the value round-trips.
                _gameDifficulty.SetCurrentDifficultyType(
                    (DifficultyType)tagCompound.Get<NbtInt>("Difficulty").Value);
            }
            else
            {
                _gameDifficulty.SetCurrentDifficultyType(DifficultyType.Normal);
            }

            //set world Height
            WorldHeight = tagCompound.Tags.Exists(t => t.Query<NbtInt>("/Height") != null) ? tagCompound.Get<NbtInt>("Height").Value : 256;

            ((Planet.Controller.IChangeTime) _toolsService.TimeController).Initialize(tagCompound.Get<NbtLong>("Time").Value);

            mapSeedHolder.SetSeed(tagCompound.Get<NbtInt>("RandomSeed").Value);
            // Weather and chunk-provider settings read their own tags from the Data compound here,
            // while Save hands them the whole file.
            weatherService.Load(tagCompound);
            _chunkProviderSettings.Load(tagCompound);

            singleplayerPlayer.LoadEntity(playerCompound);

            SLogger.Log(SLogger.LogComponents.IO, () => "Finish load level", false);
        }

        public void Save(ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder,
            IWeatherService weatherService, bool resetTime)
        {
            SLogger.Log(SLogger.LogComponents.IO, () => "Start save level", false);

            // After a Load, this returns the tree already stored at (0,0), so tags this method
            // never touches are kept; without a Load it starts from an empty root.
            _nbtFileProcessor.CreateFile();

            var firstFile = _nbtFileProcessor.NbtFiles[Vector2i.Zero];

            //create player node if we don't have one
            var tagCompound = firstFile.RootTag;
            // When the Player path is missing, a new Data compound holding an empty Player
            // compound is added to the root.
            if (!tagCompound.Contains<NbtCompound>("//Data/Player"))
            {
                tagCompound.Tags.Add(new NbtCompound("Data", new List<NbtTag>
                {
                    new NbtCompound("Player", new List<NbtTag>())
                }));
            }

            //reset player tag
            var playerCompound = tagCompound.Query<NbtCompound>("//Data/Player");
            // Clearing first means WriteEntity rebuilds the player tags from scratch, and no old
            // player tags are left behind.
            playerCompound.Tags.Clear();

            singleplayerPlayer.WriteEntity(playerCompound);

            // For example, client version V is stored as "V_u".
            var buildNumberString = $"{Constants.ClientVersion}_u";

            //Setting the age
            if (firstFile.Contains<NbtLong>("//Data/Time"))
            {
                // When resetTime is set, 0 is stored instead of the current tick count.
                firstFile.Query<NbtLong>("//Data/Time").Value = resetTime ? 0 : _toolsService.TimeController.Ticks;
            }
            else
            {
                firstFile.Query<NbtCompound>("//Data").Tags.Add(new NbtLong("Time", resetTime ? 0 : _toolsService.TimeController.Ticks));
            }

            weatherService.Save(firstFile);
            _chunkProviderSettings.Save(firstFile);

            // Each remaining setting uses the same pattern: if Contains finds the tag, its value
            // is overwritten; otherwise a new tag is added under Data.
            if (firstFile.Contains<NbtString>("//Data/BuildVersion"))
            {
                firstFile.Query<NbtString>("//Data/BuildVersion").Value = buildNumberString;
            }
            else
            {
                firstFile.Query<NbtCompound>("//Data")
                    .Tags.Add(new NbtString("BuildVersion", buildNumberString));
            }

            if (firstFile.Contains<NbtInt>("//Data/Difficulty"))
            {
                firstFile.Query<NbtInt>("//Data/Difficulty").Value = (int) _gameDifficulty.CurrentDifficulty;
            }
            else
            {
                firstFile.Query<NbtCompound>("//Data").Tags.Add(
                    new NbtInt("Difficulty", (int) _gameDifficulty.CurrentDifficulty));
            }

            if (firstFile.Contains<NbtInt>("//Data/Height"))
            {
                // A WorldHeight of 0, as when Load never ran, is saved as 128.
                firstFile.Query<NbtInt>("//Data/Height").Value = WorldHeight > 0 ? WorldHeight : 128;
            }
            else
            {
                firstFile.Query<NbtCompound>("//Data")
                    .Tags.Add(new NbtInt("Height", WorldHeight > 0 ? WorldHeight : 128));
            }

            if (firstFile.Contains<NbtString>("//Data/GeneratorVersion"))
            {
                // The loaded generator version is written back, or "v1" when none was loaded.
                firstFile.Query<NbtString>("//Data/GeneratorVersion").Value = GeneratorVersion ?? "v1";
            }
            else
            {
                firstFile.Query<NbtCompound>("//Data").Tags.Add(new NbtString("GeneratorVersion", "v1"));
            }

            if (firstFile.Contains<NbtInt>("//Data/RandomSeed"))
            {
                firstFile.Query<NbtInt>("//Data/RandomSeed").Value = mapSeedHolder.Seed;
            }
            else
            {
                firstFile.Query<NbtCompound>("//Data").Tags.Add(new NbtInt("RandomSeed", mapSeedHolder.Seed));
            }

            // Writes every tree the processor holds, each gzip-compressed, and replaces the level
            // file.
            _nbtFileProcessor.SaveCompressedFile(SavedGame.LevelFile.FullName);

            SLogger.Log(SLogger.LogComponents.IO, () => "Finish save level", false);
        }

        public IList<IReleasable> Release()
        {
            // Returns null rather than an empty list.
            return null;
        }
    }
}
