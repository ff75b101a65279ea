/*
 * Shows the particle spray while a block is being hit. Each call points the emitter at a look-at
 * point, places it at the hit position, samples a small atlas tile at the given offset and plays.
 * DigStop halts emission when digging stops.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.SFX
{
    public class BlockHitSfxView : TestableComponent, IBlockHitSfxView
    {
        [Specify] private ParticleSystem _particleSystem;
        [Specify] private Renderer _renderer;

        public BlockHitSfxView([Resource("Prefabs/Map/BlockHit")] TestableGameObject obj) : base(obj)
        {
        }

        /// <summary>
        /// Atlas tile size per particle, smaller than the crash effect's 0.01125 by 0.0225 tile.
        /// </summary>
        private const float SmallParticleX = 0.00625f;
        private const float SmallParticleY = 0.0125f;

        public void DigStop()
        {
            _particleSystem.Stop();
        }

        public void ItemOnHitTargetBlock(Vector3 position, Vector3 lookAt, Vector2 textureOffset, Color color)
        {
            _renderer.material.mainTextureOffset = textureOffset;
            _renderer.material.mainTextureScale = new Vector2(SmallParticleX, SmallParticleY);

            Obj.Transform.LookAt(lookAt);
            Obj.Transform.Position = position;

            // Unlike the crash effect, the colour is used as given and the system is not cleared,
            // so particles from an earlier hit keep running.
            var main = _particleSystem.main;
            main.startColor = color;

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
