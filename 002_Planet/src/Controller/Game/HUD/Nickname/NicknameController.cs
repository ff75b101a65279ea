/*
 * Draws name labels over nearby enemies, named entities and named blocks. The constructor hooks
 * the event service's LateUpdate. On each call, while enabled, it returns every pooled label view,
 * reads the main camera position and builds labels again for the targets that pass the distance
 * and line-of-sight checks. SetEnable(false) clears the labels at once and stops the rebuild.
 * Release unhooks LateUpdate, clears the labels and hands the view factory back for release.
 */
using System.Collections.Generic;
using Planet.Controller.Map;
using Planet.Model.Map.Block;
using Planet.Service.EntityPool;
using Planet.Service.Map;
using Planet.View.Entity;
using Planet.View.Factory;
using Planet.View.Game.HUD.Nickname;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Nickname
{
    public class NicknameController : INicknameController
    {
        /// <summary>
        /// Label range in world units; the squared form lets the distance test skip a square root,
        /// 24 squared being 576.
        /// </summary>
        private const int MaxDistance = 24;
        private const int MaxSqrDistance = MaxDistance * MaxDistance;

        private readonly IRayBoxCollisionService _boxCollisionService;
        private readonly IChunkletsController _chunkletsController;
        private readonly IEntityPoolService _entityPoolService;
        private readonly IUnityEventService _eventService;
        private readonly IPoolableFactory<INicknameView> _nicknameViewFactory;
        /// <summary>
        /// Cached once per LateUpdate so every check in the same pass measures from the same point.
        /// </summary>
        private Vector3 _cameraPosition;
        private bool _enable;

        public NicknameController(IEntityPoolService entityPoolService, IChunkletsController chunkletsController,
            IPoolableFactory<INicknameView> nicknameViewFactory, IUnityEventService eventService,
            IRayBoxCollisionService boxCollisionService)
        {
            _entityPoolService = entityPoolService;
            _chunkletsController = chunkletsController;
            _nicknameViewFactory = nicknameViewFactory;
            _eventService = eventService;
            _boxCollisionService = boxCollisionService;
            _eventService.LateUpdate += EventServiceOnLateUpdate;
            _enable = true;
        }

        /// <summary>
        /// Turning off returns all labels at once, because the LateUpdate pass that would otherwise
        /// clear them exits early while disabled.
        /// </summary>
        public void SetEnable(bool value)
        {
            _enable = value;
            if (!value)
            {
                _nicknameViewFactory.PutAll();
            }
        }

        public IList<IReleasable> Release()
        {
            _eventService.LateUpdate -= EventServiceOnLateUpdate;
            _nicknameViewFactory.PutAll();
            return new List<IReleasable> { _nicknameViewFactory };
        }

        private void EventServiceOnLateUpdate()
        {
            if (!_enable)
            {
                return;
            }
            _cameraPosition = Camera.main.transform.position;
            // All labels go back to the pool first, so each frame shows only what passes the
            // current checks.
            _nicknameViewFactory.PutAll();
            ShowNames(_entityPoolService.Enemies.Values);
            ShowNames(_entityPoolService.EntityNames);
            ShowNames(_chunkletsController.NamedBlocksIter());
        }

        private void CreateNickNameView(IEntityNickname target, float distance)
        {
            var nicknameView = _nicknameViewFactory.Create();
            nicknameView.Initialize(target, distance, MaxDistance);
        }

        private Vector3 GetDirection(IEntityNickname entityNickname)
        {
            return entityNickname.WorldPosition - _cameraPosition;
        }

        /// <summary>
        /// Rejects null targets, hidden ones and those farther than 24 units; a target 30 units
        /// away gives 900, above 576, and is skipped.
        /// </summary>
        private bool IsEntityNicknameVisible(IEntityNickname target)
        {
            if (target == null ||
                target.IsVisible == false ||
                Vector3.SqrMagnitude(target.WorldPosition - _cameraPosition) > MaxSqrDistance)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The ray runs from the camera toward the target and is limited to the target's distance,
        /// so a hit beyond the target does not count; any reported hit hides the label.
        /// </summary>
        private bool IsRayIntersect(Vector3 targetDirection)
        {
            var ray = new Ray(_cameraPosition, targetDirection);
            var find = _boxCollisionService.Intersection(ray, targetDirection.magnitude, false, false, BlockSet.NamedBlocks);
            return find.First.HasValue;
        }

        private void ShowNames(IEnumerable<IEntityNickname> targets)
        {
            foreach (var target in targets)
            {
                if (IsEntityNicknameVisible(target))
                {
                    var direction = GetDirection(target);
                    // Overlay targets skip the ray test and are labelled even when something
                    // stands between them and the camera.
                    if (target.IsOverlay || !IsRayIntersect(direction))
                    {
                        CreateNickNameView(target, direction.magnitude);
                    }
                }
            }
        }
    }
}
