/*
 * Shows a silverfish that breaks into rigidbody pieces when it dies; the pieces are thrown apart
 * and faded out. While the mob is alive the animated mob object is active. Once Mob.Dead is set,
 * Enabled shows the physics model instead, and SetColor and VisualizeDamage do nothing.
 * PlayDieAnimation runs three material steps in order: it gives every piece the head's material,
 * copies the living model's texture, colour and a semi-transparent shader onto it, then fades its
 * alpha.
 */
using DG.Tweening;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using System.Linq;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public interface ISilverfishMobView : IMobEntityView
    {
    }

    public class SilverfishMobView : MobEntityHierarchyView, ISilverfishMobView
    {
        [Specify("Model/PhysicsModel/head")]
        private readonly MeshRenderer _headMeshRenderer;

        [Specify("Model/mob")]
        private readonly GameObject _mobGameObject;

        [Specify("Model/PhysicsModel")]
        private readonly GameObject _physicsModel;

        private const float ExplosionPower = 5f;
        private const float ExplosionRadius = 5f;
        private const float ExplosionUpwardsModifier = 1f;
        private const float FadeOutDuration = 7f;

        private readonly Shader _semiTransparentShader;

        /// <summary>
        /// A fixed death length of 5 seconds, separate from the 7-second fade below.
        /// </summary>
        protected override float DeathAnimLength => 5f;
        protected override int MaxSkinIndex => 5;
        protected override string TextureName => "Silverfish";

        public SilverfishMobView([Resource("Prefabs/Entity/Silverfish", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, ISilverfishMob silverfishMapEntity, IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
            : base(obj, silverfishMapEntity, eventService, movementInterpolator, atlasResources)
        {
            // Looked up once per view. It replaces the piece material's shader at death, so the
            // alpha fade can take effect.
            _semiTransparentShader = Shader.Find("Entity/Semi-transparentZPrePass");
        }

        /// <summary>
        /// The getter reads the map entity directly. The setter uses the death flag to choose which
        /// of the two models to show.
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

        public override void SetColor(Color color)
        {
            if (Mob.Dead)
            {
                return;
            }

            ModelRenderer.material.color = color;
        }

        public override void VisualizeDamage(Color color)
        {
            if (Mob.Dead)
            {
                return;
            }

            base.VisualizeDamage(color);
        }

        protected override void PlayDieAnimation()
        {
            SetDeathModelMaterial();
            SetMaterialProperties();
            FadeOutMaterial();

            // The living model is hidden before the pieces are enabled and pushed, so only the
            // pieces are seen during the explosion.
            _mobGameObject.SetActive(false);
            _physicsModel.SetActive(true);
            AddExplosionToModels();
        }

        private void AddExplosionToModels()
        {
            // Applies an impulse from the mob's position with power 5, radius 5 and upward
            // modifier 1. The null filter drops destroyed rigidbodies.
            var position = Mob.Position;
            foreach (var model in _physicsModel.GetComponentsInChildren<Rigidbody>().Where(x => x != null))
            {
                model.AddExplosionForce(ExplosionPower, position, ExplosionRadius, ExplosionUpwardsModifier, ForceMode.Impulse);
            }
        }

        private void FadeOutMaterial()
        {
            var material = _headMeshRenderer.sharedMaterial;
            // Linear alpha tween to 0 over 7 seconds on the material shared by all pieces. The
            // tween is not stored.
            DOTween.ToAlpha(() => material.color, x => material.color = x, 0f,
                FadeOutDuration).SetEase(Ease.Linear);
        }

        private void SetDeathModelMaterial()
        {
            var meshRenderers = _physicsModel.GetComponentsInChildren<MeshRenderer>();
            foreach (var meshRenderer in meshRenderers)
            {
                // Reading _headMeshRenderer.material gives the head its own material instance, and
                // that one instance is assigned to every piece. Later edits to the head's
                // sharedMaterial, and the fade, therefore reach all pieces at once.
                meshRenderer.sharedMaterial = _headMeshRenderer.material;
            }
        }

        private void SetMaterialProperties()
        {
            var sharedMaterial = _headMeshRenderer.sharedMaterial;
            // Copies the living model's texture and tint so the pieces match the mob at the moment
            // it died.
            sharedMaterial.mainTexture = ModelRenderer.material.mainTexture;
            sharedMaterial.shader = _semiTransparentShader;
            sharedMaterial.color = ModelRenderer.material.color;
        }
    }
}
