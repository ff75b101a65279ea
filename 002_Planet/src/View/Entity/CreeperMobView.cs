/*
 * Drives how a creeper mob looks: it grows and shrinks while blinking its skin, scrolls the
 * charged shell's texture, and swaps shaders when it is hidden. UpdateEntityInfo only sets the
 * swell direction and the _change flag. Each frame, UnityEventServiceOnUpdate then moves the scale
 * toward the matching limit, and stops and restores the skin once that limit is reached.
 * EnableRenderer records visibility, which SetColor reads to force white while hidden. Initialize
 * must run before any blinking, because it captures the skin texture that blinking restores.
 */
using Planet.Model.Entity;
using Planet.Tools.Extensions;
using Planet.View.Entity.Interpolation;

using protocol;

using UnityEngine;

using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

using Color = UnityEngine.Color;
using Object = UnityEngine.Object;
using Shader = UnityEngine.Shader;

using Planet.Model.Atlas;
namespace Planet.View.Entity
{
    public class CreeperMobView : MobEntityHierarchyView, ICreeperMobView
    {
        private const float BlinkPeriod               = 0.1f;
        private const float MaxSwellingValue          = 1.3f;
        private const float MinSwellingValue          = 1f;
        private const float ShellAnimationSpeed       = 0.005f;
        private const float SwellingTime              = 1.5f;
        private const string DefaultShaderPath        = "Entity/Masked Tint/Opaque";
        private const string OutlineShaderPath        = "Entity/Masked Tint/Outline";
        private readonly Shader _defaultShader;
        private readonly Shader _outlineShader;
        private readonly float _swellingValuePerSecond;

        private bool _change;

        private Shader _invisibilityShader;
        private bool _isSwelling;

        private bool _isVisible;

        private float _lastBlinkingTime;
        private Texture _skinTexture;

        [Specify("Model/ChargedShell")] private GameObject _shellGameObject;

        [Specify("Model/ChargedShell")] private SkinnedMeshRenderer _shellRenderer;

        public CreeperMobView([Resource("Prefabs/Entity/Creeper", Name = "Creeper", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, ICreeperMob creeperMob, IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources) : base(obj, creeperMob, eventService, movementInterpolator, atlasResources)
        {
            DefaultShader = _defaultShader = Shader.Find(DefaultShaderPath);
            OutlineShader = _outlineShader = Shader.Find(OutlineShaderPath);
            // Rate needed to cross the whole scale range in SwellingTime: (1.3 - 1) / 1.5 = 0.2
            // per second, or about 0.0033 per frame at 60 fps.
            _swellingValuePerSecond = (MaxSwellingValue - MinSwellingValue) / SwellingTime;
        }

        /// <summary>
        /// Looked up on first use only, then cached in the field.
        /// </summary>
        private Shader InvisibilityShader => _invisibilityShader ?? (_invisibilityShader = Shader.Find("Entity/Semi-transparent2Side"));

        protected override int MaxSkinIndex => 1;

        protected override string TextureName => "Creeper";

        public override void Initialize(pMapEntity mapEntity)
        {
            base.Initialize(mapEntity);
            // Captured after base setup so Blinking can put this texture back after clearing it.
            _skinTexture = ModelRenderer.material.mainTexture;
        }

        public override void SetColor(Color color)
        {
            if (!_isVisible)
            {
                color = Color.white;
            }

            ModelRenderer.material.color = color;
            // Only the RGB follows the tint; the shell keeps its own alpha.
            _shellRenderer.material.color = new Color(color.r, color.g, color.b, _shellRenderer.material.color.a);
        }

        public override void UpdateEntityInfo(pMapEntity mapEntity)
        {
            base.UpdateEntityInfo(mapEntity);
            // Each case raises _change only when the direction actually flips, so repeated updates
            // with the same animation don't restart the scale transition.
            switch (mapEntity.mob_animation)
            {
                case pMobAnimation.SWELLING:
                    if (_isSwelling)
                    {
                        _isSwelling = false;
                        _change = true;
                    }

                    break;
                case pMobAnimation.ATTACK:
                    if (!_isSwelling)
                    {
                        _isSwelling = true;
                        _change = true;
                    }

                    break;
            }

            // Applied only when the message carries the field, and SetActive is skipped if the
            // shell already matches.
            if (mapEntity.is_chargedSpecified && _shellGameObject.activeSelf != mapEntity.is_charged)
            {
                _shellGameObject.SetActive(mapEntity.is_charged);
            }
        }

        public override void AttackAnimation()
        {}

        protected override void EnableRenderer(bool state)
        {
            _isVisible                    = state;
            OutlineShader                 = state ? _outlineShader : InvisibilityShader;
            DefaultShader                 = state ? _defaultShader : InvisibilityShader;
            // Only hiding replaces the live material's shader here; showing changes just the
            // stored shader properties.
            if (!state)
            {
                ModelRenderer.material.shader = InvisibilityShader;
            }

            ShadowProjector.enabled = state;
        }

        protected override void UnityEventServiceOnUpdate()
        {
            if (_change)
            {
                Blinking(true);
                float localValue = this.GetLocalScale().x;
                // The sign picks growth or shrink. Example: scale 1.29 with a 0.1 s frame gives
                // 1.29 + 0.02 = 1.31, clamped to 1.3.
                float newValue   = MathU.Clamp(localValue + (Time.deltaTime * _swellingValuePerSecond * (_isSwelling ? 1 : -1)), MinSwellingValue, MaxSwellingValue);
                this.SetLocalScale(newValue);
                // && binds tighter than ||. Because the clamp lands exactly on the limit, this
                // check can match and end the transition.
                if (_isSwelling && MathU.Abs(newValue - MaxSwellingValue) < float.Epsilon || !_isSwelling && MathU.Abs(newValue - MinSwellingValue) < float.Epsilon)
                {
                    _change = false;
                    // A false state skips the throttle and always restores the skin texture.
                    Blinking(false);
                }
            }

            AnimateChargedShell();
            base.UnityEventServiceOnUpdate();
        }

        private void AnimateChargedShell()
        {
            if (!_shellGameObject.activeSelf)
            {
                return;
            }

            // Adds 0.005 on both axes every frame the shell is active, so the scroll speed depends
            // on frame rate.
            _shellRenderer.material.mainTextureOffset = _shellRenderer.material.mainTextureOffset + Vector2.one * ShellAnimationSpeed;
        }

        private void Blinking(bool state)
        {
            // Throttles toggling to at most once per BlinkPeriod (0.1 s).
            if (state && Time.time - _lastBlinkingTime < BlinkPeriod)
            {
                return;
            }

            // Alternates between no texture and the skin each time it passes the throttle.
            ModelRenderer.material.mainTexture = state && ModelRenderer.material.mainTexture == _skinTexture ? null : _skinTexture;
            _lastBlinkingTime                  = Time.time;
        }
    }
}
