/*
 * Stores tile entities addressed by a chunk position plus a local block position, and is
 * releasable. Add, Get and Remove use that pair, while GetTileEntitiesByChunk and RemoveFromChunk
 * act on a whole chunk, and NotifyChangeStateTileEntity carries a furnace tile entity.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface ITileEntityService : IReleasable
    {
        event Action<ISingleplayerFurnaceTileEntity> NotifyChangeStateTileEntity;

        void Add(ISingleplayerTileEntity tileEntity, Vector2i chunkPos, Vector3i localPos);
        /// <summary>
        /// Creation accepts either a short id or a TileEntityType.
        /// </summary>
        ISingleplayerTileEntity CreateTileEntity(short id);
        ISingleplayerTileEntity CreateTileEntity(TileEntityType type);
        ISingleplayerTileEntity Get(Vector2i chunkPos, Vector3i localPos);
        List<ISingleplayerTileEntity> GetTileEntitiesByChunk(Vector2i chunkPosition);
        void Remove(Vector2i chunkPos, Vector3i localPos);
        void RemoveFromChunk(Vector2i chunkPos);
    }
}
