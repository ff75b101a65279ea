/*
 * Shows a baby zombie pigman that can wear armor, a pumpkin head and a held tool on its own bone
 * rig. Its armor, pumpkin and tool bindings are passed to the armored base class through
 * overridden properties, just as the zombie view does. Held weapons get a half-size correction on
 * each axis. It does not override the skin count, texture name or audio source, so the base class
 * values apply. After base initialization it resets the model material's texture offset to zero.
 */
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.View.Entity.Interpolation;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class ZombiePigmanBabyMobView : ArmoredMobEntityView, IZombiePigmanBabyMobView
    {
        /// <summary>
        /// Static and shared by all instances: 0.5 on x, y and z, returned through
        /// GetWeaponScaleCorrection.
        /// </summary>
        private static readonly Vector3 WeaponScaleCorrection = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// Armor slots hang from body_bone and head_bone on this junior pigman rig, with left and
        /// right arm, leg and boot parts bound separately.
        /// </summary>
        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/armor_chestplate", CreateIfMissing = true)]
        private ArmorModel _chestPlate;

        [Specify("Model/zombie_pigman_junior_control/body_control/head_control/head_bone/armor_helmet", CreateIfMissing = true)]
        private ArmorModel _helmet;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/arm_l_bone1/armor_shoulder_l", CreateIfMissing = true)]
        private ArmorModel _lArm;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/leg_l_bone1/leg_l_bone2/armor_boot_l", CreateIfMissing = true)]
        private ArmorModel _lBoot;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/leg_l_bone1/armor_leggings_l", CreateIfMissing = true)]
        private ArmorModel _lLeggings;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/arm_r_bone1/armor_shoulder_r", CreateIfMissing = true)]
        private ArmorModel _rArm;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/leg_r_bone1/leg_r_bone2/armor_boot_r", CreateIfMissing = true)]
        private ArmorModel _rBoot;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/leg_r_bone1/armor_leggings_r", CreateIfMissing = true)]
        private ArmorModel _rLeggings;

        /// <summary>
        /// One Pumpkin node under head_bone gives the armor model, renderer and filter, all three
        /// declared with CreateIfMissing.
        /// </summary>
        [Specify("Model/zombie_pigman_junior_control/body_control/head_control/head_bone/Pumpkin", CreateIfMissing = true)]
        private ArmorModel _pumpkinHead;

        [Specify("Model/zombie_pigman_junior_control/body_control/head_control/head_bone/Pumpkin", CreateIfMissing = true)]
        private MeshRenderer _pumpkinRenderer;

        [Specify("Model/zombie_pigman_junior_control/body_control/head_control/head_bone/Pumpkin", CreateIfMissing = true)]
        private MeshFilter _pumpkinFilter;

        /// <summary>
        /// Renderer, filter and object for the tool are bound to the items_snap node at the end of
        /// the right arm chain, declared with CreateIfMissing.
        /// </summary>
        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/arm_r_bone1/arm_r_bone2/arm_r_bone3/items_snap", CreateIfMissing = true)]
        private MeshRenderer _toolRenderer;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/arm_r_bone1/arm_r_bone2/arm_r_bone3/items_snap", CreateIfMissing = true)]
        private MeshFilter _toolFilter;

        [Specify("Model/zombie_pigman_junior_control/body_control/body_bone/arm_r_bone1/arm_r_bone2/arm_r_bone3/items_snap", CreateIfMissing = true)]
        private GameObject _toolGameObject;

        protected override ArmorModel ChestPlate => _chestPlate;

        protected override Vector3 GetWeaponScaleCorrection => WeaponScaleCorrection;

        protected override ArmorModel Helmet => _helmet;

        protected override ArmorModel LArm => _lArm;

        protected override ArmorModel LBoot => _lBoot;

        protected override ArmorModel LLeggings => _lLeggings;

        protected override MeshFilter PumpkinFilter => _pumpkinFilter;

        protected override ArmorModel PumpkinHead => _pumpkinHead;

        protected override MeshRenderer PumpkinRenderer => _pumpkinRenderer;

        protected override ArmorModel RArm => _rArm;

        protected override ArmorModel RBoot => _rBoot;

        protected override ArmorModel RLeggings => _rLeggings;

        protected override MeshFilter ToolFilter => _toolFilter;

        protected override GameObject ToolGameObject => _toolGameObject;

        protected override MeshRenderer ToolRenderer => _toolRenderer;

        public ZombiePigmanBabyMobView([Resource("Prefabs/Entity/ZombiePigmanBaby", ScenePath = "Entities/Mobs")] 
            TestableGameObject obj,
            IZombiePigmanBabyMob zombiePigmanBaby,
            IEntityMovementInterpolator movementInterpolator,
            IUnityEventService eventService,
            IItemSet itemSet,
            IAtlasResources atlasResources,
            IToolMeshFactory toolMeshFactory,
            IAudio audio,
            IOptions options)
            : base(obj, zombiePigmanBaby, movementInterpolator, eventService, itemSet, atlasResources, toolMeshFactory, audio, options)
        {
        }

        /// <summary>
        /// Keeps base initialization and adds only the offset reset.
        /// </summary>
        public override void Initialize(pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);
            // Runs after base.Initialize, so a zero offset is what stays on the model material,
            // whatever offset the base left there; ModelRenderer.material is the renderer's own
            // instance, so other mobs are not affected.
            ModelRenderer.material.mainTextureOffset = Vector2.zero;
        }
    }
}
