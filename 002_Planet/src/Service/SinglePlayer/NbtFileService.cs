/*
 * Two services handle single-player saves. NbtFileService creates a saved game or selects an
 * existing one and passes it to FileBase. It lists save folders on disk, writes chunks, level data
 * and the saved-chunk index on Save, and re-raises the chunk processor's entity events.
 * PersistEntityService is the counterpart that turns NBT tags into registered entities and back.
 * CreateSavedGame or LoadSavedGame must run before Save, because the screenshot written after the
 * first save of a new game takes its path from the selected game. Release detaches all event links
 * and returns the chunk processor, saved-chunk index and level so the caller can release them in
 * turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LibNbt.Tags;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.MediaShare.ScreenshotMakerWindowView;
using Planet.Service.Options;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.Weather;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.FileProcessing;
using Planet.Tools.Map;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    /// <summary>
    /// Owns the level, chunk processor and saved-chunk index until Release, which nulls them after
    /// handing them back.
    /// </summary>
    public class NbtFileService : INbtFileService, IReleasable
    {
        private readonly IMapSeedHolder _mapSeedHolder;
        private readonly INbtFileProcessor _nbtFileProcessor;
        private readonly IOptionsService _optionsService;
        private readonly IScreenshotMakerService _screenshotMakerService;
        private readonly IThreadController _threadController;
        /// <summary>
        /// Set by CreateSavedGame and cleared by the next Save, so the preview screenshot is taken
        /// only once per newly created game.
        /// </summary>
        private bool _createdGame;
        /// <summary>
        /// The game last created or loaded; the screenshot handler reads it to build the PNG path.
        /// </summary>
        private ISavedGame _savedGame;

        public NbtFileService(ILevel level, IChunkProcessor chunkProcessor, IOptionsService optionsService,
            ISavedChunks savedChunks, IScreenshotMakerService screenshotMakerService, IMapSeedHolder mapSeedHolder, 
            INbtFileProcessor nbtFileProcessor, IThreadController threadController)
        {
            _optionsService = optionsService;
            _screenshotMakerService = screenshotMakerService;
            _mapSeedHolder = mapSeedHolder;
            _nbtFileProcessor = nbtFileProcessor;
            _threadController = threadController;
            Level = level;
            ChunkProcessor = chunkProcessor;
            // Entity events from the chunk processor are forwarded through this service's own
            // events; Release removes both handlers.
            ChunkProcessor.EntitySaving += ChunkProcessorOnEntitySaving;
            ChunkProcessor.EntityLoading += ChunkProcessorOnEntityLoading;
            SavedChunks = savedChunks;
        }

        public ILevel Level { get; private set; }

        public IChunkProcessor ChunkProcessor { get; private set; }

        public SingleplayerMapType LastMapType { get; private set; }

        public ISavedChunks SavedChunks { get; private set; }


        public event Action<ISingleplayerEntity, NbtCompound> EntityLoading;

        public event Action<Vector2i, List<NbtTag>> EntitySaving;

        public ISavedGame CreateSavedGame(string gameName, GameType gameType, DifficultyType difficulty)
        {
            _createdGame = true;
            // The save folder comes from GetSavePath, for example a survival game "World" goes to
            // "<PersistentDataPath>/Saved/Survival/World/".
            _savedGame = new SavedGame(GetSavePath(gameType, gameName), gameName, gameType, difficulty, 128);
            FileBase.Init(_savedGame);
            LastMapType = SingleplayerMapType.Random;
            // The int overload of UnityEngine.Random.Range excludes its upper bound, so the seed
            // falls in 0 to int.MaxValue - 1.
            _mapSeedHolder.SetSeed(UnityEngine.Random.Range(0, int.MaxValue));
            return _savedGame;
        }

        /// <summary>
        /// Возвращает сохранения найденные по пути из оптионс сервиса
        /// </summary>
        /// <returns></returns>
        public List<ISavedGame> GetSavedGames(bool onlyCreative = false)
        {
            // Only the "Saved" root is given here. The recursive scan descends into the Creative
            // and Survival subfolders because they have no "region" folder of their own.
            var dirPath = System.IO.Path.Combine(_optionsService.Options.PersistentDataPath, "Saved");
            var dir = new DirectoryInfo(dirPath);
            var resultDirSet = new List<ISavedGame>();
            if (dir.Exists)
            {
                var dirs = dir.GetDirectories();
                GetSavedGames(dirs, resultDirSet, onlyCreative);
            }

            // Newest saves come first.
            return resultDirSet.OrderByDescending(d => d.DateTime).ToList();
        }

        public void Initialize(ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder, IWeatherService weatherService)
        {
            SavedChunks.Load(SingleplayerMapType.Random);
            // A level with no stored data is saved first with resetTime set, so the Load that
            // follows always has data to read.
            if (!Level.Exist) {
                Level.Save(singleplayerPlayer, mapSeedHolder, weatherService, resetTime:true);
            }
            Level.Load(singleplayerPlayer, mapSeedHolder, weatherService);
        }

        public IChunk LoadChunk(Vector2i position)
        {
            return new Chunk(Vector2i.Zero);
        }

        public void LoadSavedGame(ISavedGame savedGame)
        {
            _savedGame = savedGame;
            LastMapType = SingleplayerMapType.Loaded;
            FileBase.Init(_savedGame);
        }

        /// <summary>
        /// Сохраняет состояние игры
        /// </summary>
        /// <param name="unsavedChunks">Несохраненные чанки</param>
        public void Save(List<SavedChunkData> unsavedChunks, ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder, IWeatherService weatherService)
        {
            // Chunks are written before the Level check, so they are stored even when the rest of
            // the save is skipped.
            var positionList = ChunkProcessor.SaveChunks(unsavedChunks);
            
            // Without a level, neither the level data nor the saved-chunk index is updated.
            if (Level == null)
            {
                return;
            }
            
            Level.Save(singleplayerPlayer, mapSeedHolder, weatherService, false);
            // The positions returned by the chunk processor are added to the saved-chunk index
            // before it is written, so later runs load these chunks instead of generating them.
            SavedChunks.Add(positionList);
            SavedChunks.Save();

            // The screenshot is queued through the thread controller's main-thread tasks rather
            // than called directly, so the Unity texture work runs on the main thread.
            if (_createdGame)
            {
                _createdGame = false;
                _threadController.AddTaskToMainThread(TakeScreenShot);
            }
        }

        public void TakeScreenShot()
        {
            // The handler is attached before the request so an event raised during TakeScreenshot
            // is not missed. The handler detaches itself after one shot.
            _screenshotMakerService.ScreenshotTaken += ScreenshotMakerServiceOnScreenshotTaken;
            _screenshotMakerService.TakeScreenshot();
        }

        public IList<IReleasable> Release()
        {
            // Subscribers of this service's own events are dropped first, then the handlers on the
            // chunk processor and screenshot service are removed.
            EntityLoading = null;
            EntitySaving = null;
            ChunkProcessor.EntitySaving -= ChunkProcessorOnEntitySaving;
            ChunkProcessor.EntityLoading -= ChunkProcessorOnEntityLoading;
            _screenshotMakerService.ScreenshotTaken -= ScreenshotMakerServiceOnScreenshotTaken;
            
            var list = new List<IReleasable>();
            list.Add(ChunkProcessor);
            list.Add(SavedChunks);
            list.Add(Level);
            
            ChunkProcessor = null;
            SavedChunks = null;
            Level = null;
            
            return list;
        }

        private void ChunkProcessorOnEntityLoading(ISingleplayerEntity singleplayerEntity, NbtCompound nbtCompound)
        {
            EntityLoading?.Invoke(singleplayerEntity, nbtCompound);
        }

        private void ChunkProcessorOnEntitySaving(Vector2i position, List<NbtTag> entitiesList)
        {
            EntitySaving?.Invoke(position, entitiesList);
        }

        private void ScreenshotMakerServiceOnScreenshotTaken(Texture2D screenShot)
        {
            // The handler detaches at once, so one TakeScreenShot call writes at most one file.
            _screenshotMakerService.ScreenshotTaken -= ScreenshotMakerServiceOnScreenshotTaken;
            try
            {
                var path = GetScreenshotSavePath(_savedGame);
                var newPath = System.IO.Path.GetDirectoryName(path);
                // Path.GetDirectoryName returns null for a root path, and then nothing is written.
                if (newPath == null)
                {
                    return;
                }

                var di = new DirectoryInfo(newPath);
                if (!di.Exists)
                {
                    di.Create();
                }

                File.WriteAllBytes(path, screenShot.EncodeToPNG());
            }
            catch
            {
                // ignored
            }
            finally
            {
                // The texture is destroyed whether or not writing succeeded, because every failure
                // is swallowed by the catch above.
                UnityEngine.Object.Destroy(screenShot);
            }
        }

        public string GetSavePath(GameType gameType, string gameName)
        {
            return $"{_optionsService.Options.PersistentDataPath}/{GetSaveSubDirName(gameType)}/{gameName}/";
        }

        public string GetSavePathMap(GameType gameType)
        {
            // This returns a format string, not a path. For a creative game it returns
            // "{0}/Saved/Creative/{1}/", where {0} is the base folder and {1} is the game name.
            return "{0}/" + GetSaveSubDirName(gameType) + "/{1}/";
        }

        public string GetScreenshotSavePath(ISavedGame savedGame)
        {
            return $"{_optionsService.Options.PersistentDataPath}/{GetSaveSubDirName(savedGame.GameType)}/{savedGame.GameName}/{"screen.png"}";
        }

        public string GetScreenShotSaveTempPathMap(GameType gameType)
        {
            // Doubled braces escape the interpolation, so the result keeps a literal "{0}", for
            // example "{0}/Saved/Survival/screen.png".
            return $"{{0}}/{GetSaveSubDirName(gameType)}/{"screen.png"}";
        }

        /// <summary>
        /// A folder counts as a save only if it has both a "region" subfolder and a level.dat file.
        /// A folder without "region" is searched recursively, or deleted if it has no subfolders. A
        /// folder with "region" but no level.dat is deleted from disk.
        /// </summary>
        private void GetSavedGames(IEnumerable<DirectoryInfo> savedGamesDirs, List<ISavedGame> resultDirSet, bool onlyCreative)
        {
            foreach (var subdir in savedGamesDirs)
            {
                var regionDir = new DirectoryInfo($"{subdir.FullName}/{"region"}/");
                if (!regionDir.Exists)
                {
                    var nestDirs = subdir.GetDirectories();
                    if (nestDirs.Length != 0)
                    {
                        GetSavedGames(nestDirs, resultDirSet, onlyCreative);
                    }
                    else
                    {
                        subdir.Delete(recursive: true);
                    }
                    continue;
                }

                var levelFile = new FileInfo($"{subdir.FullName}/{"level.dat"}");
                if (!levelFile.Exists)
                {
                    subdir.Delete(recursive: true);
                    continue;
                }

                var savedGameFile = new FileContents(File.Exists(levelFile.FullName) ? File.ReadAllBytes(levelFile.FullName) : null, Vector2i.Zero);
                // level.dat is loaded into the file processor under key Vector2i.Zero, and the
                // "Data" compound is read from that entry.
                _nbtFileProcessor.LoadFile(savedGameFile.Contents, true, new[] { Vector2i.Zero });
                var dataRootTag =
                    _nbtFileProcessor.NbtFiles[Vector2i.Zero].RootTag.Query<NbtCompound>("//Data");

                // A missing Difficulty tag falls back to Normal, and a missing Height tag falls
                // back to 256.
                var difficulty = dataRootTag.Tags.Exists(t => t.Query<NbtInt>($"/Difficulty") != null)
                    ? (DifficultyType) dataRootTag.Get<NbtInt>("Difficulty").Value
                    : DifficultyType.Normal;

                var height = dataRootTag.Tags.Exists(t => t.Query<NbtInt>($"/Height") != null)
                    ? dataRootTag.Get<NbtInt>("Height").Value
                    : 256;

                var savedGame = new SavedGame(subdir, subdir.Name, difficulty, height);

                // When onlyCreative is true, survival saves are left out; otherwise every save
                // found is added.
                if (!onlyCreative || savedGame.GameType != GameType.SingleplayerSurvival)
                    resultDirSet.Add(savedGame);
            }
        }

        private string GetSaveSubDirName(GameType gameType)
        {
            // For example, SingleplayerCreative gives "Saved/Creative". Every other game type
            // gives "Saved/Survival".
            return $"{"Saved"}/{(gameType == GameType.SingleplayerCreative ? "Creative" : "Survival")}";
        }
    }

    public class PersistEntityService : IPersistEntityService, IReleasable
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private IMobGeneratorService _mobGeneratorService;

        public PersistEntityService(IEntityPhysicsService entityPhysicsService, IMobGeneratorService mobGeneratorService)
        {
            _entityPhysicsService = entityPhysicsService;
            _mobGeneratorService = mobGeneratorService;
        }

        public void LoadEntity(ISingleplayerEntity singleplayerEntity, NbtCompound entityTag, bool isSurvival)
        {
            // Initialize runs after LoadEntity, so it receives the Id, position and yaw read from
            // the tag. Only living entities are also given the isSurvival flag.
            var livingEntity = singleplayerEntity as ILivingEntity;
            singleplayerEntity.LoadEntity(entityTag);
            if (livingEntity != null)
            {
                livingEntity.Initialize(livingEntity.Id, livingEntity.Position, livingEntity.Rotation.y, livingEntity.EntityType.ToPType(), isSurvival);
            }
            else
            {
                singleplayerEntity.Initialize(singleplayerEntity.Id, singleplayerEntity.Position, singleplayerEntity.Rotation.y, singleplayerEntity.EntityType.ToPType());
            }

            // Every loaded entity joins physics, and mobs also raise the mob generator's count for
            // their creature type.
            _entityPhysicsService.AddEntity(singleplayerEntity);
            var mob = singleplayerEntity as IMob;
            if (mob != null)
            {
                _mobGeneratorService.IncrementMobsCount(mob.CreatureType);
            }
        }

        public void SaveEntities(Vector2i position, List<NbtTag> entitiesList)
        {
            // A chunk with no entity list in physics leaves entitiesList unchanged.
            if (!_entityPhysicsService.EntityChunkList.ContainsKey(position))
            {
                return;
            }

            var entitiesInChunk = _entityPhysicsService.EntityChunkList[position];
            for (var i = 0; i < entitiesInChunk.Count; i++)
            {
                var entity = entitiesInChunk[i];
                // Each entity whose NeedToBeSave returns true gets its own new compound appended;
                // other entities are not written.
                if (entity.NeedToBeSave())
                {
                    var entityTag = new NbtCompound();
                    entity.WriteEntity(entityTag);
                    entitiesList.Add(entityTag);
                }
            }
        }

        public IList<IReleasable> Release()
        {
            _mobGeneratorService = null;
            // Nothing is handed on for further release.
            return null;
        }
    }
}
