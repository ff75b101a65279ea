/*
 * Shows a fishing hook as a floating projectile with a drawn line to the rod. On each LateUpdate
 * it asks FishingRodViewDataRequest for the rod end point and lays a curve of LinePointsCount
 * points from the hook to it. Server metadata drives the bite animation. The hook splashes when it
 * sticks in water. Its own velocity integration, with reduced gravity and drag, replaces the base
 * position calculation.
 */
using System.Collections.Generic;
using Planet.Model.Common;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class FishingHookEntityView : ProjectileEntityView, IFishingHookEntityView
    {
        [Specify("Model")]
        private Animator _animator;

        [Specify("Model/FishingLine")]
        private LineRenderer _lineRenderer;

        [Specify("Model")]
        private MeshRenderer _modelRenderer;

        [Specify("Model/SplashParticles")]
        private ParticleSystem _splashParticle;

        private const string BiteAnimation = "Bite";
        private const float GravityScale = 0.2f;
        private const string IdleAnimation = "Idle";
        private const float LinearDrag = 0.08f;
        private const int LinePointsCount = 15;

        private readonly IFishingHookEntity _fishingHookEntity;
        private Vector3 _currentVelocity;
        /// <summary>
        /// Holds one point per line vertex. Its size matches the positionCount set in the
        /// constructor, so SetPositions fills the whole line.
        /// </summary>
        private Vector3[] _fishingLinePoints = new Vector3[LinePointsCount];

        public FishingHookEntityView(
            [Resource("Prefabs/Entity/FishingHookEntity", ScenePath = "Entities/ThrowableItems")] TestableGameObject obj,
            IFishingHookEntity fishingHookEntity,
            IUnityEventService eventService,
            IToolsService toolsService, IEntityMovementInterpolator movementInterpolator) : base(obj, fishingHookEntity, eventService, toolsService, movementInterpolator)
        {
            // The LateUpdate subscription made below is removed in Release.
            _fishingHookEntity = fishingHookEntity;
            IsFloating = true;
            IsFreezeRotation = true;
            _lineRenderer.positionCount = LinePointsCount;
            UnityEventService.LateUpdate += UpdateFishingLine;
        }

        /// <summary>
        /// This must be set before the first LateUpdate, because UpdateFishingLine invokes it
        /// without a null check.
        /// </summary>
        public System.Func<ToolViewData> FishingRodViewDataRequest { get; set; }

        public long OwnerId { get; private set; }

        /// <summary>
        /// Owner and starting velocity are read from the projectile data before base
        /// initialization. That way CalculatePosition starts from the server's launch velocity.
        /// </summary>
        public override void Initialize(protocol.pMapEntity mapEntity)
        {
            var entity = mapEntity.projectile_entity;
            OwnerId = entity.shooter_id;
            _currentVelocity = new Vector3(entity.initial_velocity.x, entity.initial_velocity.y, entity.initial_velocity.z);
            base.Initialize(mapEntity);
        }

        public override void SetColor(Color color)
        {
            _modelRenderer.material.color = color;
            var mainModule = _splashParticle.main;
            mainModule.startColor = color;
            _lineRenderer.startColor = color;
        }

        public override void UpdateEntityInfo(protocol.pMapEntity mapEntity)
        {
            // Metadata equal to 1 turns the bite animation on, and any other value turns it off.
            _animator.SetBool(BiteAnimation, mapEntity.metadata == 1);
            base.UpdateEntityInfo(mapEntity);
        }

        /// <summary>
        /// A hidden stick returns early, so base.SetStuckPosition is not called either. In water
        /// the idle trigger and splash play before the base places the hook.
        /// </summary>
        public override void SetStuckPosition(Vector3 position, bool shouldBeHidden = false)
        {
            if (shouldBeHidden)
                return;
            if (_fishingHookEntity.IsInWater())
            {
                _animator.SetTrigger(IdleAnimation);
                _splashParticle.Play();
            }
            base.SetStuckPosition(position);
        }

        public override IList<IReleasable> Release()
        {
            UnityEventService.LateUpdate -= UpdateFishingLine;
            return base.Release();
        }

        /// <summary>
        /// The anchor sits halfway between hook and rod end but at the hook's height. Example: hook
        /// (0,2,0) and rod end (4,6,0) give anchor (2,2,0), so the curve leaves the hook level. The
        /// light colour from the rod becomes the line's end colour.
        /// </summary>
        private void UpdateFishingLine()
        {
            var viewData = FishingRodViewDataRequest();
            var startPoint = _lineRenderer.transform.position;
            var endPoint = viewData.ToolEndPoint;
            var centerVector = (endPoint - startPoint) * 0.5f;
            var anchorPoint = startPoint + centerVector;
            anchorPoint.y = startPoint.y;

            BezierCurve.GetCurve(startPoint, anchorPoint, endPoint, ref _fishingLinePoints);
            _lineRenderer.SetPositions(_fishingLinePoints);
            _lineRenderer.endColor = viewData.LightColor;
        }
        
        /// <summary>
        /// Each call adds AccelerationPerTick scaled by 0.2*deltaTime*20 and then keeps 92% of the
        /// velocity. Example: at deltaTime 0.05 the factor is 0.2*0.05*20 = 0.2, so 0.2 of the
        /// acceleration is added before the drag.
        /// </summary>
        protected override Vector3 CalculatePosition()
        {
            _currentVelocity += AccelerationPerTick * GravityScale * Time.deltaTime * 20f;
            _currentVelocity *= 1 - LinearDrag;
            return NewPosition + _currentVelocity;
        }
    }
}
