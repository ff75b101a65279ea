/*
 * Enderman task that targets the player who looks at it: the player counts as looking when the
 * direction from the player's eye height to the enderman's lies within 25 degrees of the player's
 * forward vector. It builds on the nearest-attackable-target base, initialized for the
 * single-player player type. Before a target exists, staying in range for six updates sets
 * TargetEntity, sends an entity update flagged with an attack target and runs the base start. With
 * a target, the enderman teleports away when looked at up close, or teleports to the target after
 * lingering far away.
 */
using protocol;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Network;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;


namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIFindPlayer : EntityAINearestAttackableTarget, IEntityAIFindPlayer
    {
        readonly IProcessEventService _processEventService;
        readonly IToolsService _toolsService;

        IEnderman _enderman;
        int _seeTicks;
        int _toTeleportTicks;

        public EntityAIFindPlayer(
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IEntityPhysicsService entityPhysicsService,
            IProcessEventService processEventService,
            ISingleplayerCollisionEntityService collisionEntityService,
            IToolsService toolsService)
            : base(singleplayerPlayerHolder, entityPhysicsService, collisionEntityService)
        {
            _processEventService = processEventService;
            _toolsService = toolsService;
        }

        public override bool ContinueExecuting()
        {
            // With no target yet, keep running only while the player in range is looking at the
            // enderman.
            if (Mob.AttackTarget == null && Mob.GetDistanceSqrToEntity(this.EntityPlayer) <= TargetDistanceSqr)
            {
                return ShouldAttackPlayer();
            }
            // Otherwise a living attack target keeps the task going, falling back to the base
            // rule.
            return Mob.AttackTarget != null && Mob.AttackTarget.IsAlive || base.ContinueExecuting();
        }

        public override bool ShouldExecute()
        {
            return Mob.GetDistanceSqrToEntity(this.EntityPlayer) <= TargetDistanceSqr && ShouldAttackPlayer();
        }

        public override void StartExecuting()
        {
            // _seeTicks counts in-range updates before targeting; _toTeleportTicks counts far-away
            // updates before teleporting to the target.
            _seeTicks = 5;
            _toTeleportTicks = 0;
        }

        public override void UpdateTask()
        {
            if (Mob.AttackTarget != null)
            {
                if (ShouldAttackPlayer())
                {
                    // Squared distance under 16 means within 4 blocks.
                    if (this.EntityPlayer.GetDistanceSqrToEntity(Mob) < 16f)
                    {
                        _enderman.TeleportRandomly();
                    }
                    _toTeleportTicks = 0;
                }
                else if (this.EntityPlayer.GetDistanceSqrToEntity(Mob) > 256f && _toTeleportTicks++ >= 30)
                {
                    // Reached only when the player is past 16 blocks (squared 256) and the
                    // counter, which && advances only then, had already reached 30, so on the 31st
                    // such update.
                    _enderman.TeleportToEntity(Mob.AttackTarget);
                    _toTeleportTicks = 0;
                }
                base.UpdateTask();
                return;
            }

            if (Mob.GetDistanceSqrToEntity(this.EntityPlayer) <= TargetDistanceSqr)
            {
                // Post-decrement from 5 passes on the sixth in-range update: 5, 4, 3, 2 and 1
                // fail, and 0 succeeds.
                if (_seeTicks-- <= 0)
                {
                    _seeTicks = 5;
                    TargetEntity = EntityPlayer;
                    var mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                                                _enderman.Id,
                                                pMapEntityType.ENDERMAN, 
                                                _enderman.ChunkPosition, 
                                                _enderman.ServerLocalPosition, 
                                                0.0f, 
                                                0.0f, 
                                                false,
                                                _toolsService.TimeController.ServerTimeMilliseconds);
                    // The flag is set on the built proto event before it is processed.
                    mapEntityUpdatedEvent.ProtoEvent.entity.has_attack_target = true;
                    _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
                    base.StartExecuting();
                }
            }
        }

        public IEntityAIBase Initialize(IEnderman enderman, float distance, int chance, bool shouldCheckSight)
        {
            this._enderman = enderman;
            return base.Initialize(enderman, typeof(Model.Singleplayer.Entity.Player.SingleplayerPlayer), distance, chance, shouldCheckSight);
        }

        bool ShouldAttackPlayer()
        {
            bool flag = false;
            ItemStack itemStack = this.EntityPlayer.SingleplayerInventory.ArmorInventory[(int) Planet.Enums.ArmorType.Helmet];
            // When the helmet slot holds item 86, the look check is skipped and this returns false.
            if (itemStack.IsEmpty || itemStack.Item.Id != 86)
            {
                // The two-argument Vector3 constructor leaves z at zero, so each point is raised
                // only by its entity's height.
                UnityEngine.Vector3 lhs = this.Mob.Position + new UnityEngine.Vector3(0f, this.Mob.Height)
                    - (this.EntityPlayer.Position + new UnityEngine.Vector3(0f, this.EntityPlayer.Height));
                UnityEngine.Vector3 rhs = EntityPlayer.GetForward();
                flag = UnityEngine.Vector3.Angle(lhs, rhs) < 25f;
            }
            return flag;
        }

    }
}
