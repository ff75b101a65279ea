/*
 * A falling explosive that is pulled down by gravity on each update. Once activated, it counts
 * down, explodes with power 3, publishes an explosion event at its chunk and in-chunk position,
 * and destroys itself. Its remaining countdown is saved to and restored from NBT.
 */
using System;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Network;
using Planet.Service.Singleplayer;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planet.Model.Singleplayer.Entity
{
    public class SingleplayerTNT : SingleplayerEntity, ISingleplayerTNT
    {
        private const int ExplosionTick = 80;
        private readonly IExplosionService _explosionService;
        private readonly IProcessEventService _processEventService;

        private bool _isActive;

        public override EntityType EntityType => EntityType.TNT;

        public int TicksToExplosion { get; protected set; }

        public SingleplayerTNT(IMap map, IToolsService toolsService, IProcessEventService processEventService, IExplosionService explosionService) : base(map, toolsService)
        {
            _processEventService = processEventService;
            _explosionService = explosionService;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            // Restoring always activates the TNT with the saved countdown, so a loaded TNT resumes
            // ticking.
            Activate(entityTag.Get<NbtByte>("Ticks").Value);
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            // Stored as a single byte. Countdowns set by Activate(bool) are at most 80, which
            // fits.
            nbtCompound.Tags.Add(new NbtByte("Ticks", (byte) TicksToExplosion));
        }

        public void Activate(bool isFlintActivate = false)
        {
            // Flint gives the fixed 80 ticks. Otherwise Random.Range(0, 20) excludes 20, so the
            // fuse is 10 to 29 ticks.
            Activate(isFlintActivate ? ExplosionTick : UnityEngine.Random.Range(0, 20) + 10);
        }

        public void Activate(int ticks)
        {
            _isActive = true;
            TicksToExplosion = ticks;
        }

        protected override void OnEntityUpdate()
        {
            base.OnEntityUpdate();

            // Gravity runs on every update, active or not. Motion.y drops by 0.08 each tick before
            // the move, for example from 0 to -0.08 to -0.16.
            Motion = new Vector3(Motion.x, Motion.y - 0.08f, Motion.z);
            MovingEntityComponent.MoveEntity(Motion);

            if (_isActive)
            {
                // The decrement happens after the comparison. A countdown of 2 is seen as 2, then
                // 1, then 0 on the third update, which explodes. A countdown of n therefore
                // explodes on update n + 1.
                if (TicksToExplosion-- <= 0)
                {
                    var localPosition = Chunk.ToLocalPosition(Position);
                    _explosionService.DoExplosion(this, 3);
                    _processEventService.ProcessExplosionEvent(new pExplosionEvent
                    {
                        position = new pMapPosition
                        {
                            chunk_position = new pChunkPosition
                            {
                                x = ChunkPosition.X, 
                                z = ChunkPosition.Z
                            },
                            x = localPosition.x,
                            y = localPosition.y,
                            z = localPosition.z
                        }
                    });
                    
                    OnDestroy();
                }
            }
        }
    }
}
