/*
 * Limits nearest-target selection to darkness. Starting and continuing both require the light
 * level at the mob's block to be at most _lightLevel, and then defer to the base checks. Light
 * counts as 15 when the sun offset is zero or more and the block sees the sky. Otherwise a
 * non-transparent block counts as 15, and a transparent one takes the larger of sky light plus sun
 * offset and block light, floored at 0.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Map;
using Planet.Service.Environment;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAINearestAttackableTargetByLightLevel : EntityAINearestAttackableTarget,
        IEntityAINearestAttackableTargetByLightLevel
    {
        // Dependencies
        private readonly ILightCalculationService _lightCalculationService;
        private readonly ISunLightService _sunLightService;
        private int _lightLevel;

        public EntityAINearestAttackableTargetByLightLevel(
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            ILightCalculationService lightCalculationService,
            ISunLightService sunLightService,
            IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService) :
            base(singleplayerPlayerHolder, entityPhysicsService, collisionEntityService)
        {
            _lightCalculationService = lightCalculationService;
            _sunLightService = sunLightService;
        }

        public override bool ContinueExecuting()
        {
            return GetAlphaBlockLightLevel(Mob.Position3I) <= _lightLevel && base.ContinueExecuting();
        }

        public override bool ShouldExecute()
        {
            return GetAlphaBlockLightLevel(Mob.Position3I) <= _lightLevel && base.ShouldExecute();
        }

        public IEntityAIBase Initialize(IMob mob, System.Type type, float distance,
            int chance, bool shouldCheckSight, int lightLevel)
        {
            _lightLevel = lightLevel;
            // Stores the threshold, then calls the five-argument overload, which sets the type,
            // distance and chance.
            return Initialize(mob, type, distance, chance, shouldCheckSight);
        }

        private byte GetAlphaBlockLightLevel(Vector3i position)
        {
            var lightLevel = (byte) 15;
            if (_sunLightService.LightOffset < 0 ||
                !_lightCalculationService.CanBlockSeeTheSky(position)) // Block cannot see the sky
            {
                var blockData = Mob.Map.GetBlockData(position);
                // A non-transparent block at the mob's position counts as fully lit, so targeting
                // is refused unless _lightLevel is 15 or more.
                if (!blockData.IsTransparent) return 15;
                // For example, sky light 12, offset -8 and block light 3 give max(0, 4, 3) = 4, so
                // a mob with _lightLevel 7 may target.
                lightLevel = (byte) Mathf.Max(0,
                    blockData.SkyLight + _sunLightService.LightOffset,
                    blockData.BlockLight);
            }

            return lightLevel;
        }
    }
}
