/*
 * Drives the witch mob's on-screen model: a potion bottle stands in as its held tool, drinking and
 * aiming feed the Animator, and rare purple particles and ambient sound play while it is alive. On
 * death it swaps the animated model for a separate physics model. It gives every renderer there
 * one material, copies the live skin texture and color onto it, switches it to a semi-transparent
 * shader, and fades its alpha to zero over five seconds. It then pushes the physics model's
 * rigidbodies apart with an explosion impulse. The Enabled setter keeps only one of the two models
 * active, chosen by whether the mob is dead.
 */
using System.Collections.Generic;
using DG.Tweening;
using Planet.Controller.Audio;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using ForceMode = UnityEngine.ForceMode;
using Random = UnityEngine.Random;

namespace Planet.View.Entity
{
    public class WitchMobView : ArmedMobEntityView, IWitchMobView
    {
        /// <summary>
        /// The Bottle node is bound three times, as filter, object and renderer, and returned
        /// through ToolFilter, ToolGameObject and ToolRenderer, so the base class treats the potion
        /// as the held tool; it is hidden when drinking ends and on death.
        /// </summary>
        [Specify("Model/root/spin/body/arm_tr/arm_cr/arm_br/hand_r/Bottle")]
        private MeshFilter _potionFilter;

        [Specify("Model/root/spin/body/arm_tr/arm_cr/arm_br/hand_r/Bottle")]
        private GameObject _potionGameObject;

        [Specify("Model/root/spin/body/arm_tr/arm_cr/arm_br/hand_r/Bottle")]
        private MeshRenderer _potionRenderer;

        [Specify("SFX/PurpleMagic")]
        private ParticleSystem _purpleMagic;

        /// <summary>
        /// After death the material instance taken from this renderer is the one shared by the
        /// whole physics model, so its color and alpha drive the entire death visual.
        /// </summary>
        [Specify("Model/PhysicsModel/headDG/headD")]
        private readonly MeshRenderer _headMeshRenderer;

        /// <summary>
        /// The animated model, shown only while alive; _physicsModel is shown only after death.
        /// </summary>
        [Specify("Model/mob")]
        private readonly GameObject _mobGameObject;

        [Specify("Model/PhysicsModel")]
        private readonly GameObject _physicsModel;

        private readonly IAudioController _audioController;

        private readonly Shader _semiTransparentShader;
        private Vector2 _skinTextureOffset;

        /// <summary>
        /// _drinking is passed to Animator.Play as a state hash, while _isAiming is read and
        /// written as a bool parameter.
        /// </summary>
        private readonly int _drinking = Animator.StringToHash("Drinking");
        private readonly int _isAiming = Animator.StringToHash("IsAiming");

        /// <summary>
        /// Compared with Random.value on each update call: at 60 calls a second that averages one
        /// burst every 2000 calls, about 33 seconds.
        /// </summary>
        private const float ChanceToEmitParticle = 0.0005f;

        /// <summary>
        /// Also returned as DeathAnimLength, so the death animation lasts exactly as long as the
        /// alpha fade.
        /// </summary>
        private const float FadeOutDuration = 5f; // seconds
        /// <summary>
        /// Passed to AddExplosionForce in Impulse mode; rigidbodies farther than 5 units from the
        /// mob position get no push.
        /// </summary>
        private const float ExplosionPower = 5f;
        private const float ExplosionRadius = 5f;
        private const float ExplosionUpwardsModifier = 1f;

        protected override float DeathAnimLength => FadeOutDuration;

        protected override bool IsAbleToShoot => true;

        protected override MeshFilter ToolFilter => _potionFilter;

        protected override GameObject ToolGameObject => _potionGameObject;

        protected override MeshRenderer ToolRenderer => _potionRenderer;

        public WitchMobView([Resource("Prefabs/Entity/Witch", ScenePath = "Entities/Mobs")]
            TestableGameObject obj,
            IWitchMob witch,
            IEntityMovementInterpolator movementInterpolator,
            IUnityEventService eventService,
            IAudioController audioController,
            IItemSet itemSet,
            IAtlasResources atlasResources,
            IToolMeshFactory toolMeshFactory,
            IAudio audio,
            IOptions options)
            : base(obj, witch, movementInterpolator, eventService, itemSet, atlasResources, toolMeshFactory, audio, options)
        {
            _audioController = audioController;
            // Looked up once here and assigned to the death material in SetMaterialProperties.
            _semiTransparentShader = Shader.Find("Entity/Semi-transparentZPrePass");
        }

        /// <summary>
        /// The getter reads MapEntity.Enabled, not the base property; the setter enables at most
        /// one model, e.g. dead and true gives mob off, physics on, while false hides both.
        /// </summary>
        public override bool Enabled
        {
            get => MapEntity.Enabled;
            set
            {
                base.Enabled = value;
                _mobGameObject.SetActive(!Mob.Dead && value);
                _physicsModel.SetActive(Mob.Dead && value);
            }
        }

        #region IMobEntityView overrides

        public override void Initialize(pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);
            // Must stay paired with the removal in Release; otherwise the handler stays attached
            // after release, and a second Initialize adds it twice.
            AnimationEventHandler.DrinkingEnd += AnimationEventHandlerOnDrinkingEnd;
        }

        public override void SetColor(Color color)
        {
            // Once dead the physics model shows the shared death material, so tinting the live
            // model is skipped; VisualizeDamage below does the same.
            if (Mob.Dead)
                return;
            
            ModelRenderer.material.color = color;
        }

        public override void VisualizeDamage(Color color)
        {
            if (Mob.Dead)
                return;
            
            base.VisualizeDamage(color);
        }

        public override IList<IReleasable> Release()
        {
            AnimationEventHandler.DrinkingEnd -= AnimationEventHandlerOnDrinkingEnd;

            return base.Release();
        }
        #endregion
        private void AnimationEventHandlerOnDrinkingEnd()
        {
            _potionGameObject.SetActive(false);
        }

        #region IArmedMobEntityView overrides

        public override void StopAimingAnimation()
        {
            // Clearing the bool only when it is set avoids touching an uninitialized Animator and
            // repeated writes.
            if (!Animator.isInitialized || !Animator.GetBool(_isAiming))
                return;

            Animator.SetBool(_isAiming, false);
        }
        #endregion

        #region ArmedMobEntityView overrides

        protected override void EatAnimation()
        {
            // Play is only called on an active, enabled Animator; the drink sound is skipped in
            // that case too.
            if (!Animator.isActiveAndEnabled)
                return;

            Animator.Play(_drinking);
            _audioController.PlayWitchDrink(Mob.Position);
        }

        protected override void PlayDieAnimation()
        {
            // Movement is stopped first so the living model stops moving before it is hidden.
            CurrentMovementType = MobMovementType.Stop;
            UpdateMovementState();
            // Order matters: the material must be shared before it is edited and faded, so every
            // physics renderer changes with it; the explosion comes last, after the physics model
            // is active.
            SetDeathModelMaterial();
            SetMaterialProperties();
            FadeOutMaterial();
            _potionGameObject.SetActive(false);
            _mobGameObject.SetActive(false);
            _physicsModel.SetActive(true);
            AddExplosionToModels();
        }

        protected override void StartAimingAnimation()
        {
            // The throw sound plays only when aiming changes from false to true, not on every call
            // while already aiming.
            if (!Animator.isInitialized || Animator.GetBool(_isAiming))
                return;

            Animator.SetBool(_isAiming, true);
            _audioController.PlayWitchThrow(Mob.Position);
        }

        protected override void UnityEventServiceOnUpdate()
        {
            // Particles and ambient sound fire only for an enabled, living witch, with the low
            // chance per update shown above.
            if (Enabled && !Mob.Dead && Random.value <= ChanceToEmitParticle)
            {
                _purpleMagic.Play();
                _audioController.PlayWitchAmbient(Mob.Position);
            }

            base.UnityEventServiceOnUpdate();
        }

        #endregion

        private void AddExplosionToModels()
        {
            var position = Mob.Position;
            var rigidbodies = _physicsModel.GetComponentsInChildren<Rigidbody>();
            foreach (var child in rigidbodies)
            {
                if (child != null)
                    child.AddExplosionForce(ExplosionPower, position, ExplosionRadius, ExplosionUpwardsModifier, ForceMode.Impulse);
            }
        }

        private void FadeOutMaterial()
        {
            // The tween works on sharedMaterial, which SetDeathModelMaterial made common to the
            // physics renderers, so they all fade together from their current alpha to 0 at a
            // constant linear rate.
            var alphaMaterial = _headMeshRenderer.sharedMaterial;
            var tween = DOTween.ToAlpha(() => alphaMaterial.color, x => alphaMaterial.color = x, 0, FadeOutDuration);
            tween.SetEase(Ease.Linear);
        }

        private void SetDeathModelMaterial()
        {
            var meshRenderers = _physicsModel.GetComponentsInChildren<MeshRenderer>();
            foreach (var meshRenderer in meshRenderers)
            {
                // Reading .material gives the head its own material instance; assigning that one
                // instance as sharedMaterial makes every listed renderer use it.
                meshRenderer.sharedMaterial = _headMeshRenderer.material;
            }
        }

        private void SetMaterialProperties()
        {
            var material = _headMeshRenderer.sharedMaterial;
            // The texture and color are copied from the live model so the corpse looks like the
            // witch at the moment of death before it fades.
            material.mainTexture = ModelRenderer.material.mainTexture;
            material.shader = _semiTransparentShader;
            material.color = ModelRenderer.material.color;
        }
    }
}
