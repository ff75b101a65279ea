/*
 * Shows a block falling as an entity. Initialize asks the model to turn the block into a mesh,
 * using the entity metadata and the model renderer. It then listens for visibility changes, and
 * Release removes those handlers. The view starts disabled.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class FallingBlockEntityView : MapEntityView, IFallingBlockEntityView
    {
        [Specify("Model")]
        private MeshFilter _modelFilter;

        [Specify("Model")]
        private MeshRenderer _modelRenderer;

        [Specify("Model")]
        private VisibilityChecker _visibilityChecker;

        private readonly IFallingBlockEntity _modelEntity;

        public FallingBlockEntityView([Resource("Prefabs/Entity/FallingBlock", ScenePath = "Entities/FallingBlocks")] TestableGameObject obj,
            IFallingBlockEntity modelEntity,
            IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator)
            : base(obj, modelEntity, unityEventService, movementInterpolator)
        {
            _modelEntity = modelEntity;
        }

        /// <summary>
        /// Base initialization runs first, so id, position and movement are set before the mesh is
        /// built. The mesh is assigned as sharedMesh. The visibility subscriptions added here are
        /// removed in Release. Enabled = false also writes the model's flag, so the block starts
        /// hidden until something enables it again.
        /// </summary>
        public override void Initialize(protocol.pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);
            var data = _modelEntity.ReplaceBlockToEntity(_modelRenderer, mapEntity.metadata);
            _modelFilter.sharedMesh = data;
            _visibilityChecker.Visible += VisibilityCheckerOnVisible;
            _visibilityChecker.Invisible += VisibilityCheckerOnInvisible;
            Enabled = false;
        }

        public override void SetColor(Color color)
        {
            _modelRenderer.material.color = color;
        }

        /// <summary>
        /// The handlers are detached before base.Release destroys the object.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            _visibilityChecker.Visible -= VisibilityCheckerOnVisible;
            _visibilityChecker.Invisible -= VisibilityCheckerOnInvisible;
            return base.Release();
        }
    }
}
