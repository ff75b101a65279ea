/*
 * A 0.05-sized projectile, capped at velocity 3, that is never saved. Until it sticks, each update
 * moves it and checks for a position change. Once stuck, each update looks at the block directly
 * below, and for ids 8 or 9 it sets IsInWater and raises WaterTouched.
 */
using System;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public class FishingHook : SingleplayerProjectileEntity, IFishingHook
    {
        protected override float MaxVelocity
        {
            get { return 3.0f; }
        }

        public event Action WaterTouched;

        public FishingHook(IMap map, IToolsService toolsService, IMovingFishingHookComponent movingFishingHookComponent, IEntityPhysicsService entityPhysicsService) : base(map, toolsService, movingFishingHookComponent, entityPhysicsService)
        {
        }

        #region Overrides of Entity

        public override float Height
        {
            get { return 0.05f; }
        }

        public override float Width
        {
            get { return 0.05f; }
        }

        #endregion

        #region Implementation of IFishingHook

        /// <summary>
        /// IsBite has a public setter, and this class never changes it.
        /// </summary>
        public bool IsBite { get; set; }

        public bool IsInWater { get; private set; }

        #endregion

        #region Overrides of Entity

        public override EntityType EntityType
        {
            get { return EntityType.FishingHook; }
        }

        #endregion

        #region Overrides of SingleplayerProjectileEntity

        public override bool NeedToBeSave()
        {
            return false;
        }

        #endregion

        #region Overrides of MovingEntity

        protected override void OnEntityUpdate()
        {
            if (!MovingProjectileEntityComponent.IsStuck)
            {
                MovingProjectileEntityComponent.Move();
                CheckPositionChange();
            }
            else
            {
                var down = Vector3i.Down;
                var id = Map.GetBlockData(Position3I + down).Id;

                // This runs on every update while the hook is stuck above such a block, so
                // WaterTouched fires repeatedly rather than once. Nothing here sets IsInWater back
                // to false.
                if (id == 8 || id == 9)
                {
                    IsInWater = true;
                    OnWaterTouched();
                }
            }
        }

        #endregion

        protected virtual void OnWaterTouched()
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot null it.
            var handler = WaterTouched;
            if (handler != null) handler();
        }
    }
}
