/*
 * Drives the visuals of an arrow projectile on top of the projectile base view, using child
 * objects bound by path: the model renderer, a burning quad and two particle systems. Initialize
 * and UpdateEntityInfo each call the base first, then set the burning quad from the entity data.
 * Initialize also tints the effect particle with a potion colour and may start the trail. Once the
 * arrow is stuck, the trail is stopped and the model is shown, unless SetStuckPosition asks for it
 * to be hidden.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map.Item.Data;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class ArrowEntityView : ProjectileEntityView, IArrowEntityView
    {
        [Specify("Model")]
        private MeshRenderer _modelRenderer;
        [Specify("Particles/BurningQuad")]
        private GameObject _burningQuad;
        [Specify("Particles/TrailParticle")]
        private ParticleSystem _trailParticle;
        [Specify("Particles/EffectParticle")]
        private ParticleSystem _effectParticle;

        public ArrowEntityView([Resource("Prefabs/Entity/ArrowEntity", ScenePath = "Entities/ArrowItems")] 
            TestableGameObject obj, 
            IArrowEntity arrowEntity,
            IUnityEventService eventService,
            IToolsService toolsService,
            IEntityMovementInterpolator movementInterpolator) 
            : base(obj, arrowEntity, eventService, toolsService, movementInterpolator) { }

        public override void Initialize(pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);
            if (mapEntity.is_burningSpecified)
            {
                _burningQuad.SetActive(mapEntity.is_burning);
            }
            // Metadata 0 never tints the particle, and neither does any value missing from the
            // colour table. The key check keeps the indexer on the next line from being reached
            // with an unknown key.
            if (mapEntity.metadata != 0 && PotionHelper.InfoPotionColors.ContainsKey(mapEntity.metadata))
            {
                var particleColor = PotionHelper.InfoPotionColors[mapEntity.metadata];
                // MainModule is a struct, but its setters write through to the particle system, so
                // changing a local copy still takes effect.
                var mainModule = _effectParticle.main;
                mainModule.startColor = (Color)particleColor;
                _effectParticle.Play();
                
            }
            // The trail plays only for fast arrows that are not already stuck.
            if (!mapEntity.projectile_entity.is_fast || IsStuck)
            {
                return;
            }
            _trailParticle.Play();
        }

        public override void SetColor(Color color)
        {
            _modelRenderer.material.color = color;
        }

        public override void UpdateEntityInfo(pMapEntity mapEntity)
        {
            base.UpdateEntityInfo(mapEntity);
            if (IsStuck)
            {
                _modelRenderer.gameObject.SetActive(true);
                _trailParticle.Stop();
            }
            // The burning state changes only when the field was sent. Otherwise the quad keeps its
            // previous visibility.
            if (mapEntity.is_burningSpecified)
            {
                _burningQuad.SetActive(mapEntity.is_burning);
            }
        }

        public override void SetStuckPosition(Vector3 position, bool shouldBeHidden = false)
        {
            base.SetStuckPosition(position, shouldBeHidden);
            _modelRenderer.gameObject.SetActive(!shouldBeHidden);
            _trailParticle.Stop();
        }
    }
}
