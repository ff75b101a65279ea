/*
 * Manages saved games through LibNbt and is releasable: Initialize takes the player, the seed
 * holder and the weather service, and Save takes those same three plus the unsaved chunk data. It
 * also creates, lists and loads saved games, loads single chunks by position, and takes
 * screenshots.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Singleplayer.Weather;
using Planet.Tools.FileProcessing;
using Planet.Tools.Map;
using LibNbt.Tags;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface INbtFileService : IReleasable
    {
        /// <summary>
        /// EntityLoading passes an entity with its NbtCompound, and EntitySaving passes the same
        /// arguments as IPersistEntityService.SaveEntities, so that method fits as its handler.
        /// </summary>
        event Action<ISingleplayerEntity, NbtCompound> EntityLoading;
        event Action<Vector2i, List<NbtTag>> EntitySaving;

        IChunkProcessor ChunkProcessor { get; }
        SingleplayerMapType LastMapType { get; }
        ISavedChunks SavedChunks { get; }
        ILevel Level { get; }

        ISavedGame CreateSavedGame(string gameName, GameType gameType, DifficultyType difficulty);
        /// <summary>
        /// onlyCreative defaults to false, so a bare call does not ask for creative-only filtering.
        /// </summary>
        List<ISavedGame> GetSavedGames(bool onlyCreative = false);
        void Initialize(ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder, IWeatherService weatherService);
        IChunk LoadChunk(Vector2i position);
        void LoadSavedGame(ISavedGame savedGame);
        void Save(List<SavedChunkData> unsavedChunks, ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder, IWeatherService weatherService);
        void TakeScreenShot();
    }
}
