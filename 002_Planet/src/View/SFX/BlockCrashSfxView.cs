/*
 * Plays a one-shot particle burst for a destroyed block. The particle renderer's material is
 * pointed at the block's face in the texture atlas, and the burst is tinted with the block colour
 * multiplied by a light factor. The system is then cleared, moved to the given position and
 * played. Release destroys the underlying game object and returns null.
 */
using System.Collections.Generic;
using Planet.Model.Map.Block;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.SFX
{
    public class BlockCrashSfxView : TestableComponent, IBlockCrashSfxView
    {
        [Specify] private ParticleSystem _particleSystem;
        [Specify] private Renderer _renderer;

        public BlockCrashSfxView([Resource("Prefabs/Map/BlockCrash")] TestableGameObject obj) : base(obj)
        {
        }

        /// <summary>
        /// Atlas tile size sampled by each particle. It is larger than the tile used by the hit
        /// effect (0.00625 by 0.0125).
        /// </summary>
        private const float LargeParticleX = 0.01125f;
        private const float LargeParticleY = 0.0225f;
        

        public void ShowCrashParticles(Vector3 pos, Block targetBlock, byte metaData, Color particlesLight)
        {
            // Stub blocks produce no particles, and the renderer and system are left untouched.
            if (targetBlock.IsStub)
            {
                return;
            }
        
            // The face offset and tile scale are set before Play, so the new burst samples the
            // right part of the atlas.
            _renderer.material.mainTextureOffset = targetBlock.GetCrashParticleFace(metaData);
            _renderer.material.mainTextureScale = new Vector2(LargeParticleX, LargeParticleY);
            
            var main = _particleSystem.main;
            Color color = targetBlock.GetColor(metaData);
            main.startColor = color * particlesLight;
            // Clear removes any particles left from an earlier burst before the system is moved
            // and replayed.
            _particleSystem.Clear();
            Obj.Transform.Position = pos;
            _particleSystem.Play();	
        }

        public void UpdateMaterial(Material material)
        {
            _renderer.material = material;
        }

        public IList<IReleasable> Release()
        {
            Obj.Destroy();

            return null;
        }
    }
}
