/*
 * Adds sitting to breedable mobs. After the base update, a server mob_animation of NO_ANIMATION
 * clears the animator's IsSitting flag and SITTING sets it. Other values, or an unspecified field,
 * leave the flag untouched.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public interface ITamableMobEntityView : IBreedableMobEntityView
    {
    }

    public abstract class TamableMobEntityView : BreedableMobEntityView, ITamableMobEntityView
    {
        protected TamableMobEntityView(TestableGameObject obj, ITamableMobEntity modelEntity, IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources) : base(obj, modelEntity,
            eventService, movementInterpolator, atlasResources)
        {
        }

        public override void UpdateEntityInfo(pMapEntity mapEntity)
        {
            base.UpdateEntityInfo(mapEntity);

            if (!mapEntity.mob_animationSpecified)
            {
                return;
            }

            var mobAnimation = mapEntity.mob_animation;
            switch (mobAnimation)
            {
                case pMobAnimation.NO_ANIMATION:
                    SittingAnimation(false);
                    break;
                case pMobAnimation.SITTING:
                    SittingAnimation(true);
                    break;
            }
        }

        private readonly int _sittingAnim = Animator.StringToHash("IsSitting");

        private void SittingAnimation(bool state)
        {
            // Skips when the animator is inactive or already in the requested state, so repeated
            // updates do not set the parameter again.
            if (!Animator.isActiveAndEnabled || Animator.GetBool(_sittingAnim) == state)
            {
                return;
            }

            Animator.SetBool(_sittingAnim, state);
        }
    }
}
