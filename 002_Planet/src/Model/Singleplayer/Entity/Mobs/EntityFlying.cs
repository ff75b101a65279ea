/*
 * Base for aggressive mobs that move with flying physics and take nothing from falling, because
 * Fall is empty. Each movement call adds acceleration from the input, moves by Motion, then damps
 * Motion according to the medium. Water and lava use fixed damping. In air or on ground the
 * damping comes from the slipperiness of the block under the mob.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using UnityEngine;
using IMap = Planet.Model.Map.IMap;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public abstract class EntityFlying : AggresiveMob, IEntityFlying
    {
        protected EntityFlying(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
        }

        public override void Fall(float fallDistance)
        {
        }

        protected override void MoveEntityWithHeading(float strafe, float forward)
        {
            // In water and lava the acceleration is a flat 0.02. Motion then keeps 0.8 of its
            // value per call in water and 0.5 in lava.
            if (IsInWater)
            {
                MoveFlying(strafe, forward, 0.02f);
                MovingEntityComponent.MoveEntity(Motion);
                Motion *= 0.800000011920929f;
            }
            else if (IsInLava)
            {
                MoveFlying(strafe, forward, 0.02f);
                MovingEntityComponent.MoveEntity(Motion);
                Motion *= 0.5f;
            }
            else
            {
                // Friction factor is 0.91 in the air. On the ground it is the block's slipperiness
                // times 0.91, using the block one below the bounding box's bottom. If no block is
                // found there, 0.91 is kept.
                float num1 = 0.91f;

                if (IsGrounded)
                {
                    Block blockByLocation =
                        Map.GetBlock(Mathf.FloorToInt(Position.x), Mathf.FloorToInt(BoundingBox.min.y) - 1,
                            Mathf.FloorToInt(Position.z));
                    if (blockByLocation != null)
                    {
                        num1 = blockByLocation.Slipperiness * 0.91f;
                    }
                }

                // Lower friction gives a larger ground boost. With f = 0.91, f³ ≈ 0.7536, so num2
                // ≈ 0.216 and the grounded acceleration is about 0.0216. In the air the
                // acceleration stays 0.02.
                float num2 = 0.16277136f / (num1 * num1 * num1);
                if (IsGrounded)
                {
                    MoveFlying(strafe, forward, 0.1f * num2);
                }
                else
                {
                    MoveFlying(strafe, forward, 0.02f);
                }

                // The ground block is read again to get the damping factor applied after the move,
                // using the same formula as the acceleration factor.
                float num3 = 0.91f;

                if (IsGrounded)
                {
                    Block blockByLocation =
                        Map.GetBlock(Mathf.FloorToInt(Position.x), Mathf.FloorToInt(BoundingBox.min.y) - 1,
                            Mathf.FloorToInt(Position.z));
                    if (blockByLocation != null)
                    {
                        num3 = blockByLocation.Slipperiness * 0.91f;
                    }
                }

                MovingEntityComponent.MoveEntity(Motion);
                Motion *= num3;
            }
        }
    }
}
