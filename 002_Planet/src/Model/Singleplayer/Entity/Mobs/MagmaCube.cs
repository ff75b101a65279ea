/*
 * Defines the magma cube as a Slime variant that never burns, ignores lava damage and falls, and
 * scales its jump height and contact damage with SlimeSize.
 */
namespace Planet.Model.Singleplayer.Entity.Mobs
{
    using Enums;
    using Model.Map;
    using protocol;
    using Service.Singleplayer.AITask;
    using Service.Singleplayer.Components;
    using Service.Tools;
    using UnityEngine;

    public class MagmaCube : Slime, IMagmaCube
    {
        public MagmaCube(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
        }

        public override bool IsBurning
        {
            get { return false; }
            // Any write, true or false, forces the burn state off, and reads always return false.
            set { this.Burning.IsBurning = false; }
        }

        public override bool IsImmuneToFire => true;

        public override EntityType EntityType => EntityType.MagmaCube;

        protected override int BaseAttackDamage
        {
            get
            {
                // Sizes 1 and 2 give 3 and 5, sizes 3 and 4 give 6, and any other size, including
                // 0, falls back to 3.
                switch (SlimeSize)
                {
                    case 1: return 3;
                    case 2: return 5;
                    case 3:
                    case 4:
                        return 6;
                    default: return 3;
                }
            }
        }

        public override void Fall(float fallDistance)
        {
        }

        public override void Jump()
        {
            // Horizontal motion is kept, and upward speed grows with size; for example, size 2
            // gives 0.42 + 0.2 = 0.62.
            Motion = new Vector3(Motion.x, 0.42f + SlimeSize * 0.1f, Motion.z);
        }

        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            if (type != pDamageType.LAVA)
            {
                base.DamageEntity(damage, type, source);
            }
        }
    }
}
