using System.Collections.Generic;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Survival
{
    /// <summary>
    /// Arrow floating in front of the player that keeps pointing one way in the world, e.g. to
    /// the nearest chunk free for rent or out of the spawn zone.
    /// </summary>
    internal class DirectionArrowView : View, IDirectionArrowView
    {
        private const float DistanceFromHead = 2f;
        private const float HeightBelowHead = 0.5f;

        [Specify("Arrow")]
        private Transform _arrow;

        private readonly IUnityEventService _eventService;

        private ITransform _head;
        private Quaternion _rotation = Quaternion.identity;

        public DirectionArrowView([Resource("Prefabs/View/Game/Survival/DirectionArrow", ScenePath = "ActiveGameObject")] TestableGameObject obj,
            IUnityEventService eventService, ILocalizationService localizationService) : base(obj, localizationService)
        {
            _eventService = eventService;
            _eventService.LateUpdate += EventServiceOnLateUpdate;
        }

        public override IList<IReleasable> Release()
        {
            _eventService.LateUpdate -= EventServiceOnLateUpdate;
            return base.Release();
        }

        public void SetPlayerTransform(ITransform head)
        {
            _head = head;
        }

        /// <summary>
        /// Sets the direction the arrow points in, as Euler angles in the world.
        /// </summary>
        public void SetRotation(Vector3 initialRotate)
        {
            _rotation = Quaternion.Euler(initialRotate);
            Follow();
        }

        /// <summary>
        /// Takes the way the player looks now, on the ground plane, as the direction to point in.
        /// </summary>
        public void UpdateTarget()
        {
            if (_head == null)
            {
                return;
            }

            _rotation = Quaternion.Euler(0f, _head.Rotation.eulerAngles.y, 0f);
            Follow();
        }

        private void EventServiceOnLateUpdate()
        {
            if (IsShown)
            {
                Follow();
            }
        }

        /// <summary>
        /// Keeps the arrow ahead of the head and below the line of sight, turned to its direction.
        /// </summary>
        private void Follow()
        {
            if (_head == null)
            {
                return;
            }

            var forward = _head.Rotation * Vector3.forward;
            forward.y = 0f;
            forward = forward.sqrMagnitude > 0.0001f ? forward.normalized : Vector3.forward;
            Obj.Transform.Position = _head.Position + forward * DistanceFromHead + Vector3.down * HeightBelowHead;
            _arrow.rotation = _rotation;
        }
    }
}
