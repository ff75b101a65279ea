/*
 * Emits one particle showing the picture of an eaten item. The constructor offsets the emitter
 * within its parent and assigns the eating-particle atlas material once. Each ShowEatenParticles
 * call then crops that material to the item's rectangle, tints it and emits a single particle.
 */
using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.SFX
{
    public class EatingSfxView : TestableComponent, IEatingSfxView
    {
        [Specify] private ParticleSystem _particleSystem;
        [Specify] private Renderer _renderer;

        public EatingSfxView([Resource("Prefabs/Particles/EatParticle")] TestableGameObject obj, IAtlasResources atlasResources) 
            : base(obj)
        {
            _particleSystem.gameObject.transform.localPosition = new Vector3(0.3f,-0.3f,1.5f);
            _renderer.material = atlasResources.EatingParticlesAtlas.Material;
        }

        public void ShowEatenParticles(Rect textureRect, Color particlesLight)
        {
            // Trims the sampled area inside the tile: 0.01 off the left and bottom, 0.02 off the
            // right and top. For example, a rect at (0.2, 0.4) of size 0.1 by 0.1 samples from
            // (0.21, 0.41) with size 0.07 by 0.07.
            _renderer.material.mainTextureOffset = new Vector2(textureRect.xMin + 0.01f, textureRect.yMin + 0.01f);
            _renderer.material.mainTextureScale = new Vector2(textureRect.width - 0.03f, textureRect.height - 0.03f);

            var main = _particleSystem.main;
            main.startColor = particlesLight;
            _particleSystem.Emit(1);
        }

        public IList<IReleasable> Release()
        {
            Obj.Destroy();

            return null;
        }
    }
}
