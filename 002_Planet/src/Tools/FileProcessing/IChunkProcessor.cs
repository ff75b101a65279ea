/*
 * Declares chunk loading and saving with entity NBT hooks. EntityLoading pairs an entity with an
 * NbtCompound, and EntitySaving hands over a chunk coordinate and a tag list.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using Zenjector.Interface;
using UnityEngine;
using System;
using Planet.Service.Singleplayer;

namespace Planet.Tools.FileProcessing
{
    public interface IChunkProcessor : IReleasable
    {
        event Action<ISingleplayerEntity, NbtCompound> EntityLoading;

        event Action<Vector2i, List<NbtTag>> EntitySaving;

        Vector2i? GetMapSize();

        /// <summary>
        /// Returns a Couple whose first part maps coordinates to chunk content and whose second
        /// part is a separate coordinate list.
        /// </summary>
        Couple<IndexedDictionary<Vector2i, IChunkContent>, List<Vector2i>> LoadChunks(IList<Vector2i> coords);

        List<Vector2i> SaveChunks(List<SavedChunkData> chunks);
    }
}
