/*
 * Binds the armored mob view to the ZombiePigman prefab. Each armor model, renderer, filter and
 * game object field is located by a path in the prefab's bone hierarchy through the Specify
 * attribute. The protected overrides pass those fields unchanged to ArmoredMobEntityView, which is
 * given them through these members. The constructor only forwards its dependencies, including the
 * prefab named by the Resource attribute, to the base class.
 */
namespace Planet.View.Entity
{
    using Planet.Model.Atlas;
    using Planet.Model.Audio;
    using Planet.Model.Entity;
    using Planet.Model.Map.Item;
    using Planet.Model.Options;
    using Planet.View.Entity.Interpolation;
    using Planet.View.Game.Toolbox.ArmorWindow.Components;
    using UnityEngine;
    using Zenjector;
    using Zenjector.Impl;
    using Zenjector.Interface;
    using Zenjector.Module;

    using Object = UnityEngine.Object;

    public class ZombiePigmanMobView : ArmoredMobEntityView, IZombiePigmanMobView
    {
        /// <summary>
        /// Every armor path is absolute from the prefab root and must match the bone names
        /// literally.
        /// </summary>
        [Specify("Model/zombie_pigman_control/body_control/body_bone/armor_chestplate", CreateIfMissing = true)]
        private ArmorModel _chestPlate;

        [Specify("Model/zombie_pigman_control/body_control/head_control/head_bone/armor_helmet", CreateIfMissing = true)]
        private ArmorModel _helmet;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/arm_l_bone1/armor_shoulder_l", CreateIfMissing = true)]
        private ArmorModel _lArm;

        /// <summary>
        /// The left leg bones are named leg_l_bone and leg_l_bone2, while the right ones are
        /// leg_r_bone1 and leg_r_bone2, so the two sides cannot be written from one pattern.
        /// </summary>
        [Specify("Model/zombie_pigman_control/body_control/body_bone/leg_l_bone/leg_l_bone2/armor_boot_l", CreateIfMissing = true)]
        private ArmorModel _lBoot;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/leg_l_bone/armor_leggings_l", CreateIfMissing = true)]
        private ArmorModel _lLeggings;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/arm_r_bone1/armor_shoulder_r", CreateIfMissing = true)]
        private ArmorModel _rArm;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/leg_r_bone1/leg_r_bone2/armor_boot_r", CreateIfMissing = true)]
        private ArmorModel _rBoot;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/leg_r_bone1/armor_leggings_r", CreateIfMissing = true)]
        private ArmorModel _rLeggings;

        /// <summary>
        /// Three fields point at the same Pumpkin node, each with a different field type: armor
        /// model, renderer and filter.
        /// </summary>
        [Specify("Model/zombie_pigman_control/body_control/head_control/head_bone/Pumpkin", CreateIfMissing = true)]
        private ArmorModel _pumpkinHead;

        [Specify("Model/zombie_pigman_control/body_control/head_control/head_bone/Pumpkin", CreateIfMissing = true)]
        private MeshRenderer _pumpkinRenderer;

        [Specify("Model/zombie_pigman_control/body_control/head_control/head_bone/Pumpkin", CreateIfMissing = true)]
        private MeshFilter _pumpkinFilter;

        /// <summary>
        /// The items_snap node under the right hand is bound three times, as renderer, filter and
        /// game object, and these become ToolRenderer, ToolFilter and ToolGameObject.
        /// </summary>
        [Specify("Model/zombie_pigman_control/body_control/body_bone/arm_r_bone1/arm_r_bone2/arm_r_bone3/items_snap", CreateIfMissing = true)]
        private MeshRenderer _toolRenderer;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/arm_r_bone1/arm_r_bone2/arm_r_bone3/items_snap", CreateIfMissing = true)]
        private MeshFilter _toolFilter;

        [Specify("Model/zombie_pigman_control/body_control/body_bone/arm_r_bone1/arm_r_bone2/arm_r_bone3/items_snap", CreateIfMissing = true)]
        private GameObject _toolGameObject;

        /// <summary>
        /// This mob supplies no audio source to the base class.
        /// </summary>
        protected override AudioSource AudioSource => null;

        /// <summary>
        /// Each of these overrides returns the matching bound field, so changing a path above
        /// changes what the base class receives.
        /// </summary>
        protected override ArmorModel ChestPlate => _chestPlate;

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

        /// <summary>
        /// The Resource attribute gives both the prefab path and the scene path for the instance.
        /// The body is empty because all setup happens in the base constructor.
        /// </summary>
        public ZombiePigmanMobView(
            [Resource("Prefabs/Entity/ZombiePigman", ScenePath = "Entities/Mobs")] TestableGameObject obj,
            IZombiePigmanMob zombiePigman,
            IEntityMovementInterpolator movementInterpolator,
            IUnityEventService eventService,
            IItemSet itemSet,
            IAtlasResources atlasResources,
            IToolMeshFactory toolMeshFactory,
            IAudio audio,
            IOptions options)
            : base(
                obj,
                zombiePigman,
                movementInterpolator,
                eventService,
                itemSet,
                atlasResources,
                toolMeshFactory,
                audio,
                options)
        {
        }
    }
}
