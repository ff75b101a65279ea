/*
 * Declares a releasable chunk source initialized with a map type; its GetChunks has the same shape
 * as IMapGenerator.GetChunks, and ChunksGenerate reports a list of chunk positions.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface ISingleplayerChunkProvider: IReleasable
    {
        event Action<List<Vector2i>> ChunksGenerate;
        IndexedDictionary<Vector2i, IChunkContent> GetChunks(List<Vector2i> chunksCoords, Action<Vector2i, IChunkContent> onChunkDataReady);
        void Initialize(SingleplayerMapType mapType);
    }
}
