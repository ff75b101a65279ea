/*
 * Unity-side player entity built from the Player prefab. Specify attributes bind its fields to
 * child objects by path, and the class exposes them read-only. Each frame it eases the player's
 * position toward NextPosition and copies the result to the transform. Release clears Destroy
 * subscribers and disables the player before the base release, and OnDestroy raises Destroy.
 */
using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Map;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using ITransform = Zenjector.Interface.ITransform;

namespace Planet.View.Entity
{
    public class PlayerEntity : EntityView, IPlayerEntity
    {
        /// <summary>
        /// Several fields share the Main Camera path, each binding a different component type.
        /// </summary>
        [Specify("CameraContainer/Main Camera")]
        private AudioListener _audioListener;

        [Specify("CameraContainer/Main Camera/BubblesParticle")]
        private ParticleSystem _bubblesParticle;

        [Specify("CameraContainer/Main Camera/BurningParticle")]
        private ParticleSystem _burningParticle;

        [Specify("CameraContainer/Main Camera")]
        private Camera _camera;

        [Specify("CameraContainer")]
        private GameObject _cameraObj;

        private readonly IPlayer _player;

        [Specify("CameraContainer/Main Camera/StatusEffect")]
        private ParticleSystem _statusEffect;

        [Specify("CameraContainer/Main Camera/ToolEndPoint")]
        private Transform _toolEndPoint;

        [Specify("CameraContainer/Main Camera")]
        private TweenPosition _tweenPositionCamera;

        [Specify("CameraContainer/Main Camera")]
        private TweenRotation _tweenRotationCamera;

        public PlayerEntity([Resource("Prefabs/Entity/Player")] TestableGameObject obj, IPlayer player, 
            IUnityEventService eventService) : base(obj, player, eventService)
        {
            _player = player;
        }

        /// <summary>
        /// Raised from OnDestroy; Release clears it, so listeners added before a release are not
        /// called afterward.
        /// </summary>
        public event System.Action Destroy;

        /// <summary>
        /// Proxies the player's target position, which the per-frame update eases toward.
        /// </summary>
        public Vector3 NextPosition
        {
            get { return _player.NextPosition; }
            set { _player.NextPosition = value; }
        }
        public AudioListener AudioListener { get { return _audioListener; } }
        public ParticleSystem BubblesParticle { get { return _bubblesParticle; } }
        public ParticleSystem BurningParticle { get { return _burningParticle; } }
        public Camera Camera { get { return _camera; } }
        public GameObject CameraObj { get { return _cameraObj; } }
        public ParticleSystem StatusEffect { get { return _statusEffect; } }
        public Transform ToolEndPoint { get { return _toolEndPoint; } }
        public TweenPosition TweenPositionCamera { get { return _tweenPositionCamera; } }
        public TweenRotation TweenRotationCamera { get { return _tweenRotationCamera; } }

        public void MoveEntity(Vector3 moveVector)
        {
            _player.MoveEntity(moveVector);
        }
        public override IList<IReleasable> Release()
        {
            // Drops all subscribers and disables the player before the base release runs.
            Destroy = null;
            _player.Enabled = false;
            return base.Release();
        }

        protected override void UnityEventServiceOnUpdate()
        {
            // Skips the per-frame update while the entity is disabled.
            if (!Enabled) return;
            // Lerp factor is deltaTime times 20, capped at 1: at 60 fps it is about 0.33, closing
            // a third of the gap each frame, and at 20 fps or lower it snaps.
            var lerp = MathU.Clamp01(Time.deltaTime * 20);
            _player.Position = _player.Position + (NextPosition - _player.Position) * lerp;
            Obj.Transform.Position = _player.Position;
        }
        public override void OnDestroy()
        {
            // Listeners are notified before the base destruction runs.
            Destroy?.Invoke();
            base.OnDestroy();
        }
    }
}
