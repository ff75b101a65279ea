/*
 * Shows a lightning strike as a particle effect that never moves. Initialize configures the effect
 * from the server's ttl and strike count. DelayTimeBeforeRemoval reads back the lifetime set
 * there, so removal waits for the effect to finish.
 */
using Planet.Model.Entity;
using Planet.Model.Network.Multiplayer;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class LightningEntityView : MapEntityView, ILightningEntityView
    {
        [Specify("Lightning")]
        private readonly ParticleSystem _lightningParticleSystem;

        [Specify("Lightning")]
        private readonly Renderer _lightningRenderer;

        public LightningEntityView([Resource("Prefabs/Entity/Lightning", ScenePath = "Entities/LightningEntities")] TestableGameObject obj,
            ILightningEntity lightningEntity,
            IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator) :
            base(obj, lightningEntity, eventService, movementInterpolator)
        {
        }

        /// <summary>
        /// GenerateLightning sets the lifetime multiplier to ttl/20. For example, ttl 30 gives 1.5
        /// seconds, so the delay is 1500 ms.
        /// </summary>
        public override int DelayTimeBeforeRemoval
        {
            // The multiply happens before the cast, so fractional seconds are kept in milliseconds.
            // Example: 1.9 seconds gives 1900 ms.
            get { return (int) (_lightningParticleSystem.main.startLifetimeMultiplier * 1000); }
        }

        public override void Initialize(protocol.pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);
            GenerateLightning(mapEntity.lightning.ttl, mapEntity.lightning.strikes_count);
        }

        public override void SetColor(Color color)
        {
            // do nothing
        }

        /// <summary>
        /// Movement is always refused, so the strike stays where it was initialized.
        /// </summary>
        public override bool MoveTo(EntityMove move)
        {
            return false;
        }

        /// <summary>
        /// Odd and even ttl pick texture offset 0.5 or 0. The sheet gets one tile row per strike,
        /// and the vertical texture scale is strikesCount*0.25. Example: ttl 30 and 2 strikes give
        /// offset 0, 2 rows, y scale 0.5 and a 1.5 second lifetime.
        /// </summary>
        private void GenerateLightning(int ttl, int strikesCount)
        {
            var animIndex = ttl % 2;

            var textureAnimationModule = _lightningParticleSystem.textureSheetAnimation;
            var duration = ttl / 20f;

            var mainModule = _lightningParticleSystem.main;
            textureAnimationModule.numTilesY = strikesCount;
            _lightningRenderer.material.mainTextureOffset = new Vector2(animIndex * 0.5f, 0);
            _lightningRenderer.material.mainTextureScale = new Vector2(_lightningRenderer.material.mainTextureScale.x, strikesCount * 0.25f);
            mainModule.startLifetimeMultiplier = duration;
            _lightningParticleSystem.Play();
        }
    }
}
