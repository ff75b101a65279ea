/*
 * Shows rain, snow and rain-splash effects from one precipitation prefab. SetWeatherState switches
 * the effects on or off and picks the rain material. SetPrecipitationMesh and SetSplashRainMesh
 * supply their geometry, FadeIn and FadeOut tween their transparency, and the texture offsets
 * scroll their textures. Every colour and offset change goes through sharedMaterial, so it alters
 * the material assets themselves and every renderer that shares them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Planet.Enums.Environment;
using UnityEngine;
using protocol;
using Zenjector.Interface;

namespace Planet.View.Environment {
    public class WeatherView : TestableComponent, IWeatherView {
        private const float FadeDuration = 2.0f;
        private const float RainMaxAlphaValue = 0.5f;
        private const float ShowMaxAlphaValue = 0.7f;

        [Specify("Snow")] private readonly MeshFilter _snowMeshFilter;
        [Specify("Rain")] private readonly MeshFilter _rainMeshFilter;

        [Specify("Snow")] private readonly MeshRenderer _snowRenderer;
        [Specify("Rain")] private readonly MeshRenderer _rainRenderer;

        [Specify("RainSplash")] private readonly ParticleSystem _rainSplashParticleSystem;
        [Specify("RainSplash")] private readonly Renderer _rainSplashRenderer;

        private readonly Material _defaultRainMaterial;
        private readonly Material _thunderRainMaterial;

        public WeatherView([Resource("Prefabs/Environment/Precipitation")] TestableGameObject obj, 
                           [Resource("Materials/Environment/DefaultRain")] Material defaultRainMaterial,
                           [Resource("Materials/Environment/ThunderRain")] Material thunderRainMaterial) : base(obj) {
            _defaultRainMaterial = defaultRainMaterial;
            _thunderRainMaterial = thunderRainMaterial;

            // This relies on the Specify fields already being filled by the base constructor. The
            // splash emitter is then placed at the world origin, wherever the prefab sits.
            _rainSplashParticleSystem.transform.position = Vector3.zero;
        }

        public Vector2 RainTextureOffset {
            // Writing the offset on the shared material scrolls the rain texture. After
            // SetWeatherState swaps materials, this reads and writes the newly assigned one.
            get { return _rainRenderer.sharedMaterial.mainTextureOffset; }
            set { _rainRenderer.sharedMaterial.mainTextureOffset = value; }
        }

        public Vector2 SnowTextureOffset {
            get { return _snowRenderer.sharedMaterial.mainTextureOffset; }
            set { _snowRenderer.sharedMaterial.mainTextureOffset = value; }
        }

        public IList<IReleasable> Release() {
            // Destroys the meshes currently held by the two filters before destroying the object
            // itself.
            UnityEngine.Object.Destroy(_snowMeshFilter.mesh);
            UnityEngine.Object.Destroy(_rainMeshFilter.mesh);

            Obj.Destroy();

            return null;
        }

        public void FadeIn() {
            // All three alphas are first set to 0, so the fade always starts from invisible, even
            // if an earlier fade had finished or was still running.
            _rainRenderer.sharedMaterial.color = new Color(_rainRenderer.sharedMaterial.color.r, _rainRenderer.sharedMaterial.color.g, _rainRenderer.sharedMaterial.color.b, 0);
            _rainSplashRenderer.sharedMaterial.color = new Color(_rainSplashRenderer.sharedMaterial.color.r, _rainSplashRenderer.sharedMaterial.color.g, _rainSplashRenderer.sharedMaterial.color.b, 0);
            
            _snowRenderer.sharedMaterial.color = new Color(_snowRenderer.sharedMaterial.color.r, _snowRenderer.sharedMaterial.color.g, _snowRenderer.sharedMaterial.color.b, 0);
            
            
            // Linear tweens over FadeDuration take snow to 0.7 and rain and splash to 0.5. For
            // example, rain is at 0.25 after 1 s.
            DOTween.ToAlpha(() => _snowRenderer.sharedMaterial.color, x => _snowRenderer.sharedMaterial.color = x, ShowMaxAlphaValue, FadeDuration).SetEase(Ease.Linear);
            DOTween.ToAlpha(() => _rainRenderer.sharedMaterial.color, x => _rainRenderer.sharedMaterial.color = x, RainMaxAlphaValue, FadeDuration).SetEase(Ease.Linear);
            DOTween.ToAlpha(() => _rainSplashRenderer.sharedMaterial.color, x => _rainSplashRenderer.sharedMaterial.color = x, RainMaxAlphaValue, FadeDuration).SetEase(Ease.Linear);
        }

        public void FadeOut(Action fadeOutComplete) {
            // All three tweens share the same duration and ease, so they end together. Only the
            // rain tween carries the callback, which must not be null.
            DOTween.ToAlpha(() => _snowRenderer.sharedMaterial.color, x => _snowRenderer.sharedMaterial.color = x, 0, FadeDuration).SetEase(Ease.Linear);
            DOTween.ToAlpha(() => _rainSplashRenderer.sharedMaterial.color, x => _rainSplashRenderer.sharedMaterial.color = x, 0, FadeDuration).SetEase(Ease.Linear);
            DOTween.ToAlpha(() => _rainRenderer.sharedMaterial.color, x => _rainRenderer.sharedMaterial.color = x, 0, FadeDuration).SetEase(Ease.Linear).OnComplete(() => fadeOutComplete());
        }

        public void SetActive(bool state) {
            Obj.SetActive(state);
        }

        public void SetPrecipitationMesh(Mesh mesh, WeatherType weatherType) {
            // Any other weather type leaves both filters untouched.
            switch (weatherType) {
                case WeatherType.Rain:
                    _rainMeshFilter.mesh = mesh;
                    break;
                case WeatherType.Snow:
                    _snowMeshFilter.mesh = mesh;
                    break;
            }
        }

        public void SetSplashRainMesh(Mesh mesh) {
            if (mesh.vertices.Length > 0) {
                var emission = _rainSplashParticleSystem.emission;
                // Sets the emission rate multiplier to half the vertex count using integer
                // division, so 301 vertices give 150.
                emission.rateOverTimeMultiplier = mesh.vertices.Length / 2;

                var shape = _rainSplashParticleSystem.shape;
                shape.mesh = mesh;
            }

            // An empty mesh only hides the splash; its previous shape mesh and rate are left as
            // they were.
            _rainSplashParticleSystem.gameObject.SetActive(mesh.vertices.Length > 0);
        }

        public void SetWeatherState(pWeatherState weatherState) {
            switch (weatherState) {
                case pWeatherState.CLEAR:
                    // Clear first restores rain alpha to 0.5 on the current material, then hides
                    // snow, rain and splash.
                    var color = _rainRenderer.sharedMaterial.color;
                    _rainRenderer.sharedMaterial.color = new Color(color.r, color.g, color.b, RainMaxAlphaValue);
                    _snowRenderer.gameObject.SetActive(false);
                    _rainRenderer.gameObject.SetActive(false);
                    _rainSplashParticleSystem.gameObject.SetActive(false);
                    break;
                case pWeatherState.PRECIPITATION:
                case pWeatherState.THUNDER:
                    // Thunder and plain precipitation differ only in the rain material. Splash
                    // visibility is left to SetSplashRainMesh, and other states change nothing.
                    _rainRenderer.sharedMaterial = weatherState == pWeatherState.THUNDER ? _thunderRainMaterial : _defaultRainMaterial;

                    _snowRenderer.gameObject.SetActive(true);
                    _rainRenderer.gameObject.SetActive(true);

                    break;
            }
        }
    }
}
