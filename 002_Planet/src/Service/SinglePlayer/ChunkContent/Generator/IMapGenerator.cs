/*
 * Declares a releasable generator that Initialize sets up with a world height and a GeneratorType
 * defaulting to CavesAndWood; it then produces chunk content for requested coordinates, along with
 * spawn positions.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    public interface IMapGenerator: IReleasable
    {
        Vector3 CreateSpawnPosition();
        /// <summary>
        /// Returns an indexed dictionary keyed by chunk position and also takes a per-chunk
        /// callback of position and content.
        /// </summary>
        IndexedDictionary<Vector2i, IChunkContent> GetChunks(List<Vector2i> newCoords, Action<Vector2i, IChunkContent> onChunkDataReady);
        /// <summary>
        /// Returns int?, so a column can yield no spawn height; ignoreCave defaults to false and
        /// height defaults to 2.
        /// </summary>
        int? GetSpawnHeight(IChunk chunk, System.Random rnd, int x, int z, bool ignoreCave = false, int height = 2);
        void Initialize(
            int worldHeight,
            GeneratorType type = GeneratorType.CavesAndWood);
    }
}
