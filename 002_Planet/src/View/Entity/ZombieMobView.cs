/*
 * Shows a zombie mob that can wear armor, a pumpkin head and a held tool. It binds each armor
 * slot, the pumpkin and the tool to nodes in its prefab rig. Overridden properties hand these
 * bindings to the armored base class, which uses them for the mob's gear. The view supplies no
 * audio source, uses the "Zombie" texture and allows skin indexes 0 to 2.
 */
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

namespace Planet.View.Entity
{
    public class ZombieMobView : ArmoredMobEntityView, IZombieMobView
    {
        /// <summary>
        /// Each armor slot is bound to a node under the rig's body spinner, with left and right
        /// parts bound separately.
        /// </summary>
        [Specify("Model/spin/body_spinner/body/armor_chestplate", CreateIfMissing = true)]
        private ArmorModel _chestPlate;

        [Specify("Model/spin/body_spinner/neck_spinner/head_spinner/armor_helmet", CreateIfMissing = true)]
        private ArmorModel _helmet;

        [Specify("Model/spin/body_spinner/arm_top_l/armor_shoulder_l", CreateIfMissing = true)]
        private ArmorModel _lArm;

        [Specify("Model/spin/body_spinner/body/leg_top_l/leg_mid_l/armor_boot_l", CreateIfMissing = true)]
        private ArmorModel _lBoot;

        [Specify("Model/spin/body_spinner/body/leg_top_l/armor_leggings_l", CreateIfMissing = true)]
        private ArmorModel _lLeggings;

        [Specify("Model/spin/body_spinner/arm_top_r/armor_shoulder_r", CreateIfMissing = true)]
        private ArmorModel _rArm;

        [Specify("Model/spin/body_spinner/body/leg_top_r/leg_mid_r/armor_boot_r", CreateIfMissing = true)]
        private ArmorModel _rBoot;

        [Specify("Model/spin/body_spinner/body/leg_top_r/armor_leggings_r", CreateIfMissing = true)]
        private ArmorModel _rLeggings;

        /// <summary>
        /// The Pumpkin node is bound three times, as armor model, renderer and filter; the filter
        /// binding alone is declared without CreateIfMissing.
        /// </summary>
        [Specify("Model/spin/body_spinner/neck_spinner/head_spinner/Pumpkin", CreateIfMissing = true)]
        private ArmorModel _pumpkinHead;

        [Specify("Model/spin/body_spinner/neck_spinner/head_spinner/Pumpkin", CreateIfMissing = true)]
        private MeshRenderer _pumpkinRenderer;

        [Specify("Model/spin/body_spinner/neck_spinner/head_spinner/Pumpkin")]
        private MeshFilter _pumpkinFilter;

        /// <summary>
        /// Renderer, filter and object for the held tool all come from the items_snap node on the
        /// right arm and are returned as ToolRenderer, ToolFilter and ToolGameObject.
        /// </summary>
        [Specify("Model/spin/body_spinner/arm_top_r/arm_mid_r/arm_r/items_snap")]
        private MeshRenderer _toolRenderer;

        [Specify("Model/spin/body_spinner/arm_top_r/arm_mid_r/arm_r/items_snap")]
        private MeshFilter _toolFilter;

        [Specify("Model/spin/body_spinner/arm_top_r/arm_mid_r/arm_r/items_snap")]
        private GameObject _toolGameObject;

        /// <summary>
        /// Returns null, so this view gives the base class no audio source of its own.
        /// </summary>
        protected override AudioSource AudioSource => null;

        protected override ArmorModel ChestPlate => _chestPlate;

        protected override ArmorModel Helmet => _helmet;

        protected override ArmorModel LArm => _lArm;

        protected override ArmorModel LBoot => _lBoot;

        protected override ArmorModel LLeggings => _lLeggings;

        /// <summary>
        /// Skin indexes 0, 1 and 2 are valid; ZombieBabyMobView keeps the same limit.
        /// </summary>
        protected override int MaxSkinIndex => 2;

        protected override MeshFilter PumpkinFilter => _pumpkinFilter;

        protected override ArmorModel PumpkinHead => _pumpkinHead;

        protected override MeshRenderer PumpkinRenderer => _pumpkinRenderer;

        protected override ArmorModel RArm => _rArm;

        protected override ArmorModel RBoot => _rBoot;

        protected override ArmorModel RLeggings => _rLeggings;

        protected override string TextureName => "Zombie";

        protected override MeshFilter ToolFilter => _toolFilter;

        protected override GameObject ToolGameObject => _toolGameObject;

        protected override MeshRenderer ToolRenderer => _toolRenderer;

        public ZombieMobView([Resource("Prefabs/Entity/Zombie", Name = "Zombie", ScenePath = "Entities/Mobs")] 
            TestableGameObject obj,
            IZombieMob zombieMapEntity,
            IEntityMovementInterpolator movementInterpolator,
            IUnityEventService eventService,
            IItemSet itemSet,
            IAtlasResources atlasResources,
            IToolMeshFactory toolMeshFactory,
            IAudio audio,
            IOptions options)
            : base(obj, zombieMapEntity, movementInterpolator, eventService, itemSet, atlasResources, toolMeshFactory, audio, options)
        {

        }
    }
}
