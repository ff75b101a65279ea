/*
 * Renders a slime whose size comes from its maturity and whose outer shell is a second mesh kept
 * in step with the body. Initialize scales the model and the shadow from the server's maturity
 * value. A jump is drawn as two animator states: JumpBegin when it starts and JumpEnd when
 * movement completes.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public interface ISlimeMobView : IMobEntityView
    {
    }

    public class SlimeMobView : MobEntityHierarchyView, ISlimeMobView
    {
        [Specify("Model/shell")]
        private SkinnedMeshRenderer _shellRenderer;

        private readonly ISlimeMob _slimeMob;

        private readonly int _jumpBegin = Animator.StringToHash("JumpBegin");
        private readonly int _jumpEnd = Animator.StringToHash("JumpEnd");

        public SlimeMobView([Resource("Prefabs/Entity/Slime", Name = "Slime", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, ISlimeMob slimeMapEntity, IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
            : base(obj, slimeMapEntity, unityEventService, movementInterpolator, atlasResources)
        {
            _slimeMob = slimeMapEntity;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // The shell follows the view's visibility directly.
                _shellRenderer.gameObject.SetActive(value);
            }
        }

        public override void Initialize(pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);

            _slimeMob.Initialize(mapEntity.maturity);

            // Maturity 1 gives scale 3, maturity 2 gives 5, and any other value gives 12. The
            // shadow size is multiplied rather than set, so a projector of size 1 becomes 5 for
            // maturity 2.
            var scale = mapEntity.maturity switch { 1 => 3f, 2 => 5, _ => 12f };
            ModelScale = Vector3.one * scale;
            ShadowProjector.orthographicSize *= scale;
        }

        public override void SetColor(Color color)
        {
            base.SetColor(color);

            // Keeps the shell's own alpha, so tinting changes only its colour channels.
            color.a = _shellRenderer.material.color.a;
            _shellRenderer.material.color = color;
        }

        public override void Die()
        {
            base.Die();
            // Runs after the base death handling and zeroes animator layer 1, so that layer no
            // longer contributes.
            Animator.SetLayerWeight(1, 0f);
        }

        protected override void JumpAnimation()
        {
            // Dead slimes never start a jump.
            if (Mob.Dead)
            {
                return;
            }

            if (!Animator.isActiveAndEnabled)
            {
                return;
            }

            Animator.Play(_jumpBegin);
        }

        protected override void OnMovementCompleted()
        {
            if (!Animator.isActiveAndEnabled)
            {
                return;
            }

            Animator.Play(_jumpEnd);
        }
    }
}
