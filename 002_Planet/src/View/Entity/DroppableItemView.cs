/*
 * Renders a dropped item lying on the map, whose shadow, model and spin animation are bound from
 * child paths. Initialize must run before the view is shown. It stores the item stack, sets the
 * scale and offsets, flattens pitch and picks a random yaw. It then builds the model one of two
 * ways: a tool gets a shared tool mesh with its region of the tool and armour atlas, and any other
 * item builds its own mesh. Release destroys the materials and detaches the mesh before passing on
 * to the base release.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Enums;
using Planet.Model.Map.Item.Data;
using Planet.Model.Options;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenject;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Object = UnityEngine.Object;

namespace Planet.View.Entity
{
    public class DroppableItemView : MapEntityView, IDroppableItemView
    {
        public IDroppableItem DroppableItem { get; }

        [Specify("BlobShadowProjector")]
        private GameObject _shadow;
        
        [Specify("AnimationOffset/Model")]
        private MeshRenderer _modelRenderer;
        
        /// <summary>
        /// The model, its renderer, filter and visibility checker all sit on the same child object.
        /// </summary>
        [Specify("AnimationOffset/Model")]
        private MeshFilter _modelFilter;
        
        [Specify("AnimationOffset/Model")]
        private GameObject _modelGameObject;
        
        [Specify("AnimationOffset")]
        private Animation _animation;

        [Specify("AnimationOffset/Model")]
        private VisibilityChecker _visibilityChecker;

        override protected GameObject BlobShadowProjector
        {
            get { return _shadow; }
        }

        [Inject]
        public override IShadowView ShadowView { get; set; }

        /// <summary>
        /// Seeded from the millisecond part of the clock, so there are only 1000 possible seeds.
        /// </summary>
        private readonly System.Random _random = new System.Random(DateTime.Now.Millisecond);

        private readonly IItemSet _itemSet;
        private readonly IToolMeshFactory _toolMeshFactory;

        private ToolType _droppableToolType;
        private int _droppableWeaponId;

        public DroppableItemView(
            [Resource("Prefabs/Entity/DroppableItem", Name = "DroppableItem", ScenePath = "Entities/DroppableItems")]
            TestableGameObject obj,
            IDroppableItem droppableItem,
            IItemSet itemSet,
            IToolMeshFactory toolMeshFactory,
            IUnityEventService unityEventService,
            IEntityMovementInterpolator movementInterpolator)
            : base(obj, droppableItem, unityEventService, movementInterpolator)
        {
            DroppableItem = droppableItem;
            _itemSet = itemSet;
            _toolMeshFactory = toolMeshFactory;

            // The checker must already be bound when the constructor body runs, or these
            // subscriptions throw.
            _visibilityChecker.Visible += VisibilityCheckerOnVisible;
            _visibilityChecker.Invisible += VisibilityCheckerOnInvisible;
        }

        /// <summary>
        /// The getter reads the entity's state, while the setter also hides or shows the model
        /// object.
        /// </summary>
        public override bool Enabled
        {
            get { return MapEntity.Enabled; }
            set
            {
                _modelRenderer.gameObject.SetActive(value);
                MapEntity.Enabled = value;
            }
        }

        public void EnableAnimation(bool enable)
        {
            if (_animation == null)
                return;
            _animation.enabled = enable;
        }


        public void Initialize(pMapEntity mapEntity, Planet.Model.Map.Item.ItemStack itemStack, IAtlasResources atlasResources,
            ISetupProtocolSettings setupProtocolSettings)
        {
            DroppableItem.ItemStack = itemStack;

            _modelRenderer.gameObject.transform.localPosition = itemStack.Item.DroppableItemOffset;
            Obj.Transform.LocalScale = DroppableItem.Item.DroppableItemScale;

            // This changes the passed entity data before the final Initialize call, so that call
            // sees zero pitch and a yaw from 0 to 179.
            mapEntity.position.pitch = 0;
            mapEntity.position.yaw = _random.Next(180);

            _droppableWeaponId = itemStack.Item.Id;
            // Ids not found in the tool table fall back to ToolType.None and take the
            // mesh-building branch below.
            _droppableToolType = ToolCollection.Types.ContainsKey(_droppableWeaponId)
                ? ToolCollection.Types[_droppableWeaponId]
                : ToolType.None;

            if (!_droppableToolType.Equals(ToolType.None))
            {
                // A tool id whose item-set entry is missing, or is not an ItemTool, is an error
                // and throws.
                var itemTool = _itemSet[_droppableWeaponId] as ItemTool;
                if (itemTool == null)
                    throw new Exception(
                        "[DroppableItemView.Initialize]Item with id: " + _droppableWeaponId + " not found in ItemSet!!!");
                var textureRect = atlasResources.GetToolArmorTextureRect(itemTool.TextureName);
            
                _modelFilter.mesh = _toolMeshFactory[_droppableToolType];
                // Assigning the shared atlas material comes first. Reading .material afterwards
                // makes a per-renderer copy, so the offset and scale change only this item and not
                // the atlas. For example, a rect with xMin 0.25, yMin 0.5 and size 0.125 gives
                // offset (0.25, 0.5) and scale (0.125, 0.125).
                _modelRenderer.sharedMaterial = atlasResources.ToolArmorAtlas.Material;
                _modelRenderer.material.mainTextureOffset = new Vector2(textureRect.xMin, textureRect.yMin);
                _modelRenderer.material.mainTextureScale = new Vector2(textureRect.width, textureRect.height);
                _modelGameObject.transform.localPosition = itemTool.DroppableItemOffset;
                _modelGameObject.transform.localRotation = Quaternion.Euler(itemTool.DroppableItemCorrectionRotate);
                _modelFilter.gameObject.SetActive(true);
            }
            else
            {
                // Non-tool items build a mesh from the stack's damage value and RGB, with the
                // renderer passed in.
                var mesh = DroppableItem.Item.BuildMesh(DroppableItem.ItemStack.ItemDamage,
                    DroppableItem.ItemStack.RGB, _modelRenderer);
                _modelFilter.sharedMesh = mesh;
            }

            // Runs the one-argument Initialize last, after the stack, transform and angles are
            // set.
            Initialize(mapEntity);
        }

        public override void SetColor(Color color)
        {
            // The materials property returns per-renderer instances, so each one is tinted on its
            // own.
            foreach (var material in _modelRenderer.materials)
            {
                material.color = color;
            }
        }

        public override IList<IReleasable> Release()
        {
            if (!IsDestroyed)
            {
                SLogger.Log(SLogger.LogComponents.Blocks, () => "DroppableItemView - Destroying id: " + DroppableItem.Id);
                // Destroys each material instance, then the current shared material. It then
                // clears the mesh and material references.
                for (var i = 0; i < _modelRenderer.materials.Length; i++)
                {
                    Object.Destroy(_modelRenderer.materials[i]);
                }
                Object.Destroy(_modelRenderer.sharedMaterial);
                _modelFilter.sharedMesh = null;
                _modelRenderer.sharedMaterial = null;
            }
            else
                SLogger.LogError("This shouldn't happen! [DroppableItemView.Release]");
            // The base release runs in both branches, even when the view was already destroyed.
            return base.Release();
        }
    }
}
