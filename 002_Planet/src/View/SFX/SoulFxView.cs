/*
 * Plays a pooled death effect for an enemy. A baked copy of its mesh emits rays, a translucent
 * copy rises and fades, and the enemy model itself fades out. ShowEnemySoul schedules these stages
 * on two delay launchers. After five seconds it raises SoulDestroy with the enemy id and this
 * view. OnPutToPool deletes the spawned soul copies and kills the fade tween. The view starts
 * inactive and is activated by OnGetFromPool.
 */
using System;
using DG.Tweening;
using Planet.Controller;
using Planet.Tools.Pool;
using Planet.View.Entity;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.SFX
{
    public class SoulFxView : RuntimeInstantiatedItem, ISoulFxView
    {
        [Specify("Rays")] private readonly ParticleSystem _raysParticleSystem;
        [Specify("Soul/Particles")] private readonly ParticleSystem _soulParticles;
        /// <summary>
        /// One mesh per view, reused. Each ShowEnemySoul bakes into it, so the rays shape and every
        /// soul copy share whatever was baked last.
        /// </summary>
        private readonly Mesh _soulMesh = new Mesh();
        [Specify("Soul")] private readonly Transform _soulTransform;
        private readonly Material _corpseMaterial;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IDelayedStartLauncher _particlesLauncher;
        private readonly Material _soulMaterial;

        /// <summary>
        /// The enemy fade tween, kept so KillTween and OnPutToPool can stop it.
        /// </summary>
        private Tweener _tween;

        public SoulFxView([Resource("Prefabs/Entity/Soul", ScenePath = "Entities/Souls")] TestableGameObject obj, 
            [Resource("Materials/Entity/Corpse")] Material corpseMaterial, 
            [Resource("Materials/Entity/Soul")] Material soulMaterial, 
            IDelayedStartLauncher delayedStartLauncher, 
            IDelayedStartLauncher particlesLauncher) : base(obj)
        {
            _corpseMaterial = corpseMaterial;
            _soulMaterial = soulMaterial;
            _delayedStartLauncher = delayedStartLauncher;
            _particlesLauncher = particlesLauncher;

            Obj.SetActive(false);
        }

        public event Action<long, SoulFxView> SoulDestroy;

        #region IPoolable

        public void OnGetFromPool()
        {
            Obj.SetActive(true);
        }

        public void OnPutToPool()
        {
            // Destroys every object with a MeshRenderer under the soul transform, which includes
            // the soul copies added by ShowEnemySoul. Without this, a reused view would keep
            // earlier copies.
            foreach (var renderer in _soulTransform.GetComponentsInChildren<MeshRenderer>())
            {
                UnityEngine.Object.Destroy(renderer.gameObject);
            }

            Obj.name = "Cached soul";
            Obj.SetActive(false);

            _tween?.Kill();
            _tween = null;
        }

        #endregion

        public void KillTween()
        {
            // Only the main launcher is stopped. Actions queued on the particles launcher,
            // including the SoulDestroy event, still run.
            _tween?.Kill();
            _delayedStartLauncher.StopAll();
        }

        /// <summary>
        /// With isShowSoul, measured from the call: the rays hide after the rays system's start
        /// lifetime (2.5 s gives 2500 ms). At 1000 ms the soul copy starts rising 2 units over 6 s
        /// and fading over 4 s. At 3000 ms the soul particles stop and the enemy fades over 2 s.
        /// SoulDestroy fires at 5000 ms. Without isShowSoul, only the shader swap, a fade scheduled
        /// at 1 ms and the 5000 ms event happen.
        /// </summary>
        public void ShowEnemySoul(IEnemyView enemyView, bool isShowSoul = true)
        {
            if (isShowSoul)
            {
                Obj.Transform.Position = enemyView.Enemy.Position;
                Obj.Transform.Rotation = Quaternion.Euler(enemyView.Enemy.Rotation);

                enemyView.BakeMesh(_soulMesh);

                var shape = _raysParticleSystem.shape;
                shape.mesh = _soulMesh;

                _raysParticleSystem.transform.rotation = enemyView.ModelRenderer.transform.rotation;
                _raysParticleSystem.transform.position = enemyView.ModelRenderer.transform.position;
                _raysParticleSystem.gameObject.SetActive(true);

                // Sets the alpha on the shared resource material itself and then copies it. Each
                // soul copy therefore owns a material whose fade does not affect other copies.
                _soulMaterial.color = new Color(_soulMaterial.color.r, _soulMaterial.color.g, _soulMaterial.color.b, 0.5f);
                Material soulMaterial = new Material(_soulMaterial);

                GameObject soulPart = new GameObject();
                var main = _raysParticleSystem.main;
                // Parenting the copy under the soul transform is what lets OnPutToPool find and
                // destroy it.
                soulPart.transform.parent = _soulTransform;

                soulPart.AddComponent<MeshFilter>().sharedMesh = _soulMesh;
                soulPart.AddComponent<MeshRenderer>().sharedMaterial = soulMaterial;

                soulPart.transform.position = enemyView.Transform.LocalPosition;
                soulPart.transform.rotation = enemyView.Transform.Rotation;
                soulPart.transform.localScale = enemyView.Transform.LocalScale;

                _soulParticles.transform.localScale = enemyView.ModelRenderer.bounds.size;
                _soulParticles.transform.rotation = Quaternion.Euler(enemyView.Enemy.Rotation);
                _soulParticles.transform.position = enemyView.ModelRenderer.bounds.center;

                _particlesLauncher.PerformAction(() =>
                {
                    _raysParticleSystem.gameObject.SetActive(false);
                }, (int) (main.startLifetimeMultiplier * 1000));

                _particlesLauncher.PerformAction(() =>
                {
                    soulPart.transform.DOLocalMoveY(2, 6).SetEase(Ease.Linear);

                    DOTween.To(() => soulMaterial.color,
                        x => soulMaterial.color = x,
                        new Color(soulMaterial.color.r, soulMaterial.color.g, soulMaterial.color.b, 0), 4);

                    _soulParticles.Play();
                }, 1000);
            }

            // Runs immediately in both modes, so the model takes the corpse shader before its fade
            // starts.
            enemyView.ModelRenderer.material.shader = _corpseMaterial.shader;

            _delayedStartLauncher.PerformAction(() =>
            {
                _soulParticles.Stop();

                _tween = DOTween.To(() => enemyView.Color,
                    x => enemyView.Color = x,
                    new Color(enemyView.Color.r, enemyView.Color.g, enemyView.Color.b, 0), 2);
            }, isShowSoul ? 3000 : 1);

            _particlesLauncher.PerformAction(() =>
            {
                OnSoulDestroy(enemyView);
            }, 5000);
        }

        private void OnSoulDestroy(IEnemyView enemyView)
        {
            // Reports the enemy id together with this view.
            if (SoulDestroy != null)
            {
                SoulDestroy(enemyView.Enemy.Id, this);
            }
        }
    }
}
