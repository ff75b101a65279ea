/*
 * Keeps track of tile entities by chunk, and builds new ones from a block id or a tile entity
 * type. Add gives an entity its position, files it under its chunk, and hooks ticking entities to
 * the time controller's Tick. For ticking furnaces it also relays state changes through
 * NotifyChangeStateTileEntity. Remove and RemoveFromChunk undo those hooks before dropping
 * entities. Release removes the tick hooks, returns every entity and the factory to be released,
 * and clears the map.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public class TileEntityService : ITileEntityService, IReleasable
    {
        /// <summary>
        /// Maps block ids to tile entity types; several ids can share one type, so both 61 and 62
        /// give a furnace, and both 63 and 68 give a sign.
        /// </summary>
        private static readonly Dictionary<short, TileEntityType> TileEntityBlockList = new Dictionary<short, TileEntityType>()
        {
            {61, TileEntityType.Furnace},
            {62, TileEntityType.Furnace},
            {54, TileEntityType.Chest},
            {117, TileEntityType.Brewing},
            {118, TileEntityType.Cauldron},
            {63, TileEntityType.Sign},
            {68, TileEntityType.Sign},
            {158, TileEntityType.Dropper},
            {23, TileEntityType.Dispenser},
        };

        private readonly IToolsService _toolsService;
        private ISingleplayerTileEntityFactory _singleplayerTileEntityFactory;

        /// <summary>
        /// Tile entities grouped by chunk position; within a chunk they are found by a linear
        /// search on BlockPosition.
        /// </summary>
        private readonly Dictionary<Vector2i, List<ISingleplayerTileEntity>> _tileEntities =
            new Dictionary<Vector2i, List<ISingleplayerTileEntity>>();

        public TileEntityService(IToolsService toolsService,
            ISingleplayerTileEntityFactory singleplayerTileEntityFactory)
        {
            _toolsService = toolsService;
            _singleplayerTileEntityFactory = singleplayerTileEntityFactory;
        }

        /// <summary>
        /// Each ticking entity's Update is removed from Tick before the entity is returned, so
        /// released entities are no longer ticked.
        /// </summary>
        public IList<IReleasable> Release()
        {
            List<IReleasable> temp = new List<IReleasable>();
            foreach (var item in _tileEntities)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    var chestEntity = item.Value[i];
                    if (chestEntity.TicksUpdated)
                    {
                        _toolsService.TimeController.Tick -= ((ITicksUpdatedTileEntity) chestEntity).Update;
                    }

                    temp.Add(chestEntity);
                }
            }

            temp.Add(_singleplayerTileEntityFactory);
            // Clearing the public event drops every outside subscriber.
            NotifyChangeStateTileEntity = null;
            _singleplayerTileEntityFactory = null;
            _tileEntities.Clear();
            
            return temp;
        }

        /// <summary>
        /// No duplicate check is made, so two entities can share a local position; Get and Remove
        /// then act only on the first one added.
        /// </summary>
        public void Add(ISingleplayerTileEntity tileEntity, Vector2i chunkPos, Vector3i localPos)
        {
            tileEntity.SetPosition(chunkPos, localPos);

            if (_tileEntities.ContainsKey(chunkPos))
            {
                _tileEntities[chunkPos].Add(tileEntity);
            }
            else
            {
                _tileEntities.Add(chunkPos, new List<ISingleplayerTileEntity>() { tileEntity });
            }

            // An entity that reports TicksUpdated must implement ITicksUpdatedTileEntity, or the
            // cast throws.
            if (tileEntity.TicksUpdated)
            {
                _toolsService.TimeController.Tick += ((ITicksUpdatedTileEntity) tileEntity).Update;
                // Only furnaces that tick have their state changes relayed.
                if (tileEntity.Type == protocol.pBlockEntityType.FURNACE)
                {
                    ((ISingleplayerFurnaceTileEntity) tileEntity).NotifyChangeStateTileEntity +=
                        OnNotifyChangeStateTileEntity;
                }
            }
        }

        /// <summary>
        /// Returns null for block ids missing from TileEntityBlockList; otherwise the factory is
        /// keyed by the type's name string.
        /// </summary>
        public ISingleplayerTileEntity CreateTileEntity(short id)
        {
            if (!TileEntityBlockList.ContainsKey(id))
            {
                return null;
            }

            var typeEntity = TileEntityBlockList[id];
            return _singleplayerTileEntityFactory.CreateTileEntity(typeEntity.FastToString());
        }

        public ISingleplayerTileEntity CreateTileEntity(TileEntityType type)
        {
            // Rejects values that are not named members, such as an integer cast to the enum, by
            // returning null.
            if (Enum.IsDefined(typeof(TileEntityType), type))
            {
                return _singleplayerTileEntityFactory.CreateTileEntity(type.FastToString());
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the chunk has no list or no entity in it matches the local position.
        /// </summary>
        public ISingleplayerTileEntity Get(Vector2i chunkPos, Vector3i localPos)
        {
            if (!_tileEntities.ContainsKey(chunkPos))
            {
                return null;
            }

            var chestTileEntities = _tileEntities[chunkPos];
            for (int i = 0; i < chestTileEntities.Count; i++)
            {
                var chestTileEntity = chestTileEntities[i];
                if (chestTileEntity.BlockPosition.Equals(localPos))
                {
                    return chestTileEntity;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes by the caller alter this
        /// service's state; returns null for an unknown chunk.
        /// </summary>
        public List<ISingleplayerTileEntity> GetTileEntitiesByChunk(Vector2i chunkPosition)
        {
            if (!_tileEntities.ContainsKey(chunkPosition))
            {
                return null;
            }

            return _tileEntities[chunkPosition];
        }

        public void Remove(Vector2i chunkPos, Vector3i localPos)
        {
            if (!_tileEntities.ContainsKey(chunkPos))
            {
                return;
            }

            var chestTileEntities = _tileEntities[chunkPos];
            // Removing inside the loop is allowed only because the loop breaks right after.
            for (int i = 0; i < chestTileEntities.Count; i++)
            {
                var chestTileEntity = chestTileEntities[i];
                if (chestTileEntity.BlockPosition.Equals(localPos))
                {
                    // Unhooking mirrors the hooks made in Add, so the same TicksUpdated and
                    // furnace conditions decide what is removed.
                    if (chestTileEntity.TicksUpdated)
                    {
                        _toolsService.TimeController.Tick -= ((ITicksUpdatedTileEntity) chestTileEntity).Update;
                        if (chestTileEntity.Type == protocol.pBlockEntityType.FURNACE)
                        {
                            ((ISingleplayerFurnaceTileEntity) chestTileEntity).NotifyChangeStateTileEntity -=
                                OnNotifyChangeStateTileEntity;
                        }
                    }

                    chestTileEntities.Remove(chestTileEntity);
                    break;
                }
            }
        }

        /// <summary>
        /// Unhooks every entity in the chunk, then drops the whole list; the entities are not
        /// returned for release.
        /// </summary>
        public void RemoveFromChunk(Vector2i chunkPos)
        {
            if (!_tileEntities.ContainsKey(chunkPos))
            {
                return;
            }

            var chestTileEntities = _tileEntities[chunkPos];
            for (int i = 0; i < chestTileEntities.Count; i++)
            {
                var chestTileEntity = chestTileEntities[i];
                if (chestTileEntity.TicksUpdated)
                {
                    _toolsService.TimeController.Tick -= ((ITicksUpdatedTileEntity) chestTileEntity).Update;
                    if (chestTileEntity.Type == protocol.pBlockEntityType.FURNACE)
                    {
                        ((ISingleplayerFurnaceTileEntity) chestTileEntity).NotifyChangeStateTileEntity -=
                            OnNotifyChangeStateTileEntity;
                    }
                }
            }

            _tileEntities.Remove(chunkPos);
        }

        /// <summary>
        /// Raised with the furnace whose state changed, for any furnace added through Add that
        /// ticks.
        /// </summary>
        public event Action<ISingleplayerFurnaceTileEntity> NotifyChangeStateTileEntity;

        private void OnNotifyChangeStateTileEntity(ISingleplayerFurnaceTileEntity singleplayerFurnaceTileEntity)
        {
            // Skips the call when nothing outside subscribes.
            if (NotifyChangeStateTileEntity != null)
                NotifyChangeStateTileEntity(singleplayerFurnaceTileEntity);
        }
    }
}
