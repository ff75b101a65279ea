/*
 * A block that falls as an entity and turns back into a block when it lands. Source holds the
 * block's id and metadata, and Ticks is a countdown before falling starts; both are saved to NBT
 * after the base entity data. Once the countdown ends, each update runs the base entity update,
 * pushes overlapping mobs and the player aside, and applies gravity and bounce through
 * MovingEntityComponent. On landing, it destroys itself and places the Source block through the
 * event service if its cell is empty.
 */
using LibNbt.Tags;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerFallingBlock : SingleplayerEntity, ISingleplayerFallingBlock
    {
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IProcessEventService _processEventService;
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;

        public SingleplayerFallingBlock(IMap map, IToolsService toolsService, IEntityPhysicsService entityPhysicsService, ISingleplayerPlayerHolder singleplayerPlayerHolder, IProcessEventService processEventService, ISingleplayerCollisionEntityService collisionEntityService) : base(map, toolsService)
        {
            _entityPhysicsService = entityPhysicsService;
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
            _processEventService = processEventService;
            _collisionEntityService = collisionEntityService;
        }

        #region Overrides of Entity

        public override EntityType EntityType
        {
            get { return EntityType.FallingBlock; }
        }

        #endregion

        #region Implementation of ISingleplayerFallingBlock

        public ItemKey Source { get; private set; }

        public int Ticks { get; private set; }

        #endregion

        #region Overrides of SingleplayerEntity


        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // Metadata is read back as a byte, matching WriteEntity.
            Source = new ItemKey(entityTag.Get<NbtInt>("Id").Value, entityTag.Get<NbtByte>("Metadata").Value);
            Ticks = entityTag.Get<NbtInt>("Ticks").Value;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            nbtCompound.Tags.Add(new NbtInt("Id", Source.Id));
            // Only the low 8 bits of metadata are stored, so values above 255 do not survive a
            // save and load.
            nbtCompound.Tags.Add(new NbtByte("Metadata", (byte)Source.Metadata));
            nbtCompound.Tags.Add(new NbtInt("Ticks", Ticks));
        }

        #endregion

        #region Methods

        public void Initialize(long id, UnityEngine.Vector3 position, float rotation, pMapEntityType mapEntityType, IEnvironmentController environmentController, ItemKey itemKey, int ticks)
        {
            Source = itemKey;
            Initialize(id, position, rotation, mapEntityType);
            Ticks = ticks;
        }

        #endregion

        #region Overrides of MovingEntity

        protected override void OnEntityUpdate()
        {
            if (Ticks > 0)
            {
                Ticks--;
            }
            else
            {
                base.OnEntityUpdate();

                // Mobs come from a search over the physics service's chunk list, while the player
                // is added by a direct bounding-box overlap test.
                var entities = _collisionEntityService.GetEntitiesWithinAABB(typeof(IMob), BoundingBox, _entityPhysicsService.EntityChunkList);

                if (_singleplayerPlayerHolder.Player.BoundingBox.Overlaps(BoundingBox))
                {
                    entities.Add(_singleplayerPlayerHolder.Player);
                }

                foreach (var entity in entities)
                {
                    // Each overlapped entity moves one block toward the first direction whose
                    // neighbouring block id is 0. If there is no such neighbour, it stays where it
                    // is.
                    foreach (var direction in Vector3i.DirectionsAround)
                    {
                        var blockData = entity.Map.GetBlockData(entity.Position3I + direction);
                        if (blockData.Id == 0)
                        {
                            ((ISingleplayerEntity)entity).SetPosition(entity.Position + (UnityEngine.Vector3)direction);
                            break;
                        }
                    }
                }

                // X and Z motion are zeroed on every tick and Y gains 0.08 downward, so a block
                // starting at rest asks for -0.08 on its first move.
                Motion = new UnityEngine.Vector3(0.0f, Motion.y - 0.08f, 0.0f);
                MovingEntityComponent.MoveEntity(Motion);

                // Example: if the move leaves motion.y at -0.2, the next value is -0.196, which
                // becomes 0.098 upward when grounded (-0.196 * -0.5).
                var newMotionY = MovingEntityComponent.Motion.y * 0.98f;

                if (IsGrounded)
                {
                    newMotionY *= -0.5f;
                }

                MovingEntityComponent.Motion = new UnityEngine.Vector3(0, newMotionY, 0);

                var data = Map.GetBlockData(Position3I + Vector3i.Down);
                // Landing needs both a non-zero block id directly below and IsGrounded.
                if (data.Id != 0 && IsGrounded)
                {
                    OnDestroy(long.MinValue);

                    // The block is placed only if the current cell is empty; otherwise the entity
                    // is destroyed without leaving a block.
                    if (Map.GetBlockData(Position3I).IsEmpty)
                    {
                        var localPos = Chunk.ToLocalPosition(Position);
                        var chunkletPos = Chunklet.ToChunkletPosition(Position3I);
                        // Id and metadata are narrowed to bytes and the coordinates to shorts for
                        // the put-block event.
                        var blockInfo = new BlockInfo
                                        {
                                            blockType = (byte)Source.Id,
                                            BlockData = (byte)Source.Metadata,
                                            chunkX = (short)chunkletPos.X,
                                            chunkZ = (short)chunkletPos.Z,
                                            x = (short)localPos.x,
                                            z = (short)localPos.z,
                                            y = (short)localPos.y
                                        };

                        _processEventService.ProcessPutBlockEvent(blockInfo, 0L);
                    }
                }
            }
        }

        #endregion
    }
}
