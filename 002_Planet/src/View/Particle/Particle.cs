/*
 * Base for pooled particle effects: it wraps one loaded object, exposes its position and yaw, and
 * enables or disables it as the pool hands it out or takes it back.
 */
using Planet.Enums;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Particle
{
    public abstract class Particle : RuntimeInstantiatedItem, IParticle
    {
        [Specify] private ParticleSystem[] _particleSystems;

        protected Particle(TestableGameObject obj) : base(obj)
        {
        }

        public bool IsDestroyed => Obj.destroyed;

        public ParticleSystem[] ParticleSystems => _particleSystems;

        public Vector3 Position
        {
            get => Obj.Transform.Position;
            set => Obj.Transform.Position = value;
        }

        public int Rotation
        {
            // Yaw in degrees about Y, e.g. 90 gives Quaternion.Euler(0, 90, 0); X and Z rotation
            // are reset to zero.
            set => Obj.Transform.Rotation = Quaternion.Euler(0.0f, value, 0.0f);
        }

        public void OnGetFromPool()
        {
            if (IsDestroyed)
                return;

            Enabled = true;
        }

        public void OnPutToPool()
        {
            if (IsDestroyed)
                return;

            // Clears live particles and stops each system before disabling, so a reused effect
            // starts empty.
            for (var i = 0; i < _particleSystems.Length; i++)
            {
                _particleSystems[i].Clear();
                _particleSystems[i].Stop();
            }

            Enabled = false;
        }

        public abstract ParticleType ParticleType { get; }
    }
}
