/*
 * Renders an armoured skeleton. It hands the base class the armour slots, tool holder, pumpkin
 * head and audio source found under its Model object, and switches to a separate animated
 * DeathModel when it dies. The constructor subscribes to the death model's animation event
 * handler, and Release removes that handler again. Initialize places the die event at the end of
 * the death clip and copies the living texture onto the death meshes. PlayDieAnimation later
 * copies the current colour, stops the audio and swaps the two models.
 */
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using protocol;
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class SkeletonMobView : ArmoredMobEntityView, ISkeletonMobView
    {
        /// <summary>
        /// DeathModel supplies three members: its GameObject, its Animation and its event handler.
        /// Model likewise supplies both a GameObject and an AudioSource.
        /// </summary>
        [Specify("DeathModel")]
        private GameObject _deathModelGO;

        [Specify("Model")]
        private GameObject _modelGO;

        [Specify("DeathModel")]
        private Animation _animation;

        [Specify("DeathModel")]
        private AnimationEventHandler _animationEventHandler;

        [Specify("Model")]
        private AudioSource _audioSource;

        /// <summary>
        /// The nine ArmorModel fields reach the base class only through the property overrides
        /// below.
        /// </summary>
        [Specify("Model/spin/body_spinner/body/armor_chestplate", CreateIfMissing = true)]
        private ArmorModel _chestPlate;

        [Specify("Model/spin/body_spinner/head_spinner/armor_helmet", CreateIfMissing = true)]
        private ArmorModel _helmet;

        [Specify("Model/spin/body_spinner/arm_top_l/armor_shoulder_l", CreateIfMissing = true)]
        private ArmorModel _lArm;

        [Specify("Model/leg_top_l/leg_mid_l/armor_boot_l", CreateIfMissing = true)]
        private ArmorModel _lBoot;

        [Specify("Model/leg_top_l/armor_leggings_l", CreateIfMissing = true)]
        private ArmorModel _lLeggings;

        [Specify("Model/spin/body_spinner/arm_top_r/armor_shoulder_r", CreateIfMissing = true)]
        private ArmorModel _rArm;

        [Specify("Model/leg_top_r/leg_mid_r/armor_boot_r", CreateIfMissing = true)]
        private ArmorModel _rBoot;

        [Specify("Model/leg_top_r/armor_leggings_r", CreateIfMissing = true)]
        private ArmorModel _rLeggings;

        [Specify("Model/spin/body_spinner/head_spinner/Pumpkin", CreateIfMissing = true)]
        private ArmorModel _pumpkinHead;

        /// <summary>
        /// Uses the same Pumpkin path as _pumpkinHead, read here as its renderer and its mesh
        /// filter.
        /// </summary>
        [Specify("Model/spin/body_spinner/head_spinner/Pumpkin", CreateIfMissing = true)]
        private MeshRenderer _pumpkinRenderer;

        [Specify("Model/spin/body_spinner/head_spinner/Pumpkin")]
        private MeshFilter _pumpkinFilter;

        /// <summary>
        /// Three views of the hand's items_snap object, passed to the base class as the tool
        /// renderer, filter and object.
        /// </summary>
        [Specify("Model/spin/body_spinner/arm_top_r/arm_mid_r/hand_r/items_snap")]
        private MeshRenderer _toolRenderer;

        [Specify("Model/spin/body_spinner/arm_top_r/arm_mid_r/hand_r/items_snap")]
        private MeshFilter _toolFilter;

        [Specify("Model/spin/body_spinner/arm_top_r/arm_mid_r/hand_r/items_snap")]
        private GameObject _toolGameObject;

        private readonly int _swordAttack = Animator.StringToHash("SwordAttack");
        protected override AudioSource AudioSource => _audioSource;
        protected override ArmorModel ChestPlate => _chestPlate;
        /// <summary>
        /// The death clip's length, or 0 when no Animation component was found. Initialize reuses
        /// this value as the die event time.
        /// </summary>
        protected override float DeathAnimLength => _animation != null ? _animation.clip.length : 0f;
        protected override ArmorModel Helmet => _helmet;
        protected override bool IsAbleToShoot => true;
        protected override ArmorModel LArm => _lArm;
        protected override ArmorModel LBoot => _lBoot;
        protected override ArmorModel LLeggings => _lLeggings;
        protected override int MaxSkinIndex => 5;
        protected override MeshFilter PumpkinFilter => _pumpkinFilter;
        protected override ArmorModel PumpkinHead => _pumpkinHead;
        protected override MeshRenderer PumpkinRenderer => _pumpkinRenderer;
        protected override ArmorModel RArm => _rArm;
        protected override ArmorModel RBoot => _rBoot;
        protected override ArmorModel RLeggings => _rLeggings;
        protected override string TextureName => "Skeleton";
        protected override MeshFilter ToolFilter => _toolFilter;
        protected override GameObject ToolGameObject => _toolGameObject;
        protected override MeshRenderer ToolRenderer => _toolRenderer;

        public SkeletonMobView([Resource("Prefabs/Entity/SkeletonNew", Name = "Skeleton", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, ISkeletonMob mapEntity, IUnityEventService eventService, IItemSet itemSet,
            IAtlasResources atlasResources, IToolMeshFactory toolMeshFactory, IAudio audio, IOptions options,
            IEntityMovementInterpolator movementInterpolator)
            : base(obj, mapEntity, movementInterpolator, eventService, itemSet, atlasResources, toolMeshFactory, audio,
                options)
        {
            // The handler is attached at construction, so every constructed view has to reach
            // Release to detach it.
            _animationEventHandler.Died += AnimationEventHandlerOnDied;
        }

        public override void Initialize(pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);

            // Places the die event at the clip's last moment. For example, a 1.5 s clip fires it
            // at 1.5 s.
            DieAnimationEvent.time = DeathAnimLength;
            // AddEvent modifies the shared clip itself, so the event is added only once.
            if (!System.Array.Exists(_animation.clip.events, e => e.functionName == DieAnimationEvent.functionName))
            {
                _animation.clip.AddEvent(DieAnimationEvent);
            }

            // Runs after base.Initialize, so the death meshes take whatever texture the living
            // model has by then.
            foreach (var meshRenderer in _deathModelGO.GetComponentsInChildren<MeshRenderer>())
            {
                meshRenderer.material.mainTexture = ModelRenderer.material.mainTexture;
            }
        }

        public override void AttackAnimation()
        {
            // Plays the sword swing only when the animator is active and no bow is held. With a
            // bow in hand, this method does nothing.
            if (!Animator.isActiveAndEnabled)
            {
                return;
            }

            if (!IsBowInHand)
            {
                Animator.Play(_swordAttack);
            }
        }

        public override IList<IReleasable> Release()
        {
            _animationEventHandler.Died -= AnimationEventHandlerOnDied;
            return base.Release();
        }

        protected override void PlayDieAnimation()
        {
            // If either model object is missing, the whole swap is skipped.
            if (_modelGO == null || _deathModelGO == null)
            {
                return;
            }

            // The colour is copied at death rather than in Initialize, so it reflects the tint
            // current at that moment.
            SetDeathModelColor();
            _audioSource.Stop();
            _modelGO.SetActive(false);
            _deathModelGO.SetActive(true);
        }

        private void SetDeathModelColor()
        {
            foreach (var meshRenderer in _deathModelGO.GetComponentsInChildren<MeshRenderer>())
            {
                meshRenderer.material.color = Color;
            }
        }
    }
}
