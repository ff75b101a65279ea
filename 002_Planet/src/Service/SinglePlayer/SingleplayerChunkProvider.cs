/*
 * Supplies chunk content for requested coordinates. Coordinates in the saved set are read through
 * the NBT file service's chunk processor, and all others are generated by the map generator.
 * Initialize must run before GetChunks, because it builds that saved set and initialises the
 * generator with the level's world height. Generated coordinates are announced through
 * ChunksGenerate.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public class SingleplayerChunkProvider : ISingleplayerChunkProvider, IReleasable
    {
        private IMapGenerator _mapGenerator;
        private INbtFileService _nbtFileService;
        /// <summary>
        /// Null until Initialize fills it.
        /// </summary>
        private HashSet<Vector2i> _savedCoords;

        public SingleplayerChunkProvider(INbtFileService nbtFileService, IMapGenerator mapGenerator)
        {
            _nbtFileService = nbtFileService;
            _mapGenerator = mapGenerator;
        }

        public event Action<List<Vector2i>> ChunksGenerate;
        
        public IList<IReleasable> Release()
        {
            ChunksGenerate = null;
            var releasables = new List<IReleasable>();
            // Only the map generator is returned for release; the file service is just dropped.
            releasables.Add(_mapGenerator);
            _mapGenerator = null;
            _nbtFileService = null;
            return releasables;
        }

        public IndexedDictionary<Vector2i, IChunkContent> GetChunks(List<Vector2i> chunksCoords,
            Action<Vector2i, IChunkContent> onChunkDataReady)
        {
            var savedChunks = new List<Vector2i>();
            var newChunks = new List<Vector2i>();
            for (var i = 0; i < chunksCoords.Count; i++)
            {
                var coord = chunksCoords[i];
                if (_savedCoords.Contains(coord))
                {
                    savedChunks.Add(coord);
                }
                else
                {
                    newChunks.Add(coord);
                }
            }

            var resultDictionary = new IndexedDictionary<Vector2i, IChunkContent>();
            
            if (savedChunks.Count > 0)
            {
                // First holds the chunks that were read; Second lists coordinates that could not
                // be loaded, and these are moved to the generation list.
                var loaded = _nbtFileService.ChunkProcessor.LoadChunks(savedChunks);
                resultDictionary.AddRange(loaded.First);
                
                if (loaded.Second.Count > 0)
                {
                    newChunks.AddRange(loaded.Second);
                }
            }
            if (newChunks.Count > 0)
            {
                // The generator reports its chunks through onChunkDataReady itself. The returned
                // dictionary holds only loaded chunks, and those are reported by the loop below,
                // after generation has been requested.
                _mapGenerator.GetChunks(newChunks, onChunkDataReady);
                OnChunksGenerate(newChunks);
            }
            
            foreach (var kvp in resultDictionary)
            {
                onChunkDataReady.Invoke(kvp.Key, kvp.Value);
            }
            
            return resultDictionary;
        }

        public void Initialize(SingleplayerMapType mapType)
        {
            _mapGenerator.Initialize(_nbtFileService.Level.WorldHeight, GeneratorType.CavesAndWood);
            if (mapType == SingleplayerMapType.Saved)
            {
                _savedCoords = new HashSet<Vector2i>();
                var mapSizeOrNull = _nbtFileService.ChunkProcessor.GetMapSize();
                // With no map size, the set stays empty and every requested chunk is generated.
                if (mapSizeOrNull == null)
                {
                    return;
                }

                Vector2i mapSize = (Vector2i) mapSizeOrNull;


                // Both bounds are inclusive: a map size of (2, 1) marks 3 × 2 = 6 coordinates as
                // saved.
                for (int i = 0; i <= mapSize.X; i++)
                {
                    for (int j = 0; j <= mapSize.Z; j++)
                    {
                        _savedCoords.Add(new Vector2i(i, j));
                    }
                }
            }
            else
                _savedCoords = _nbtFileService.SavedChunks.Load(mapType);
        }
        
        private void OnChunksGenerate(List<Vector2i> newCoords)
        {
            if (ChunksGenerate != null)
            {
                ChunksGenerate(newCoords);
            }
        }
    }
}
