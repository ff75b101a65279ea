/*
 * A clickable 3D player preview. The constructor parents the injected body model under a child
 * object, slows its animator, swaps the body shader to an unlit one and starts an endless DOTween
 * yaw swing. Each swing flips the sign of _angle, so the model rocks between +20 and -20 degrees;
 * calling Rotate(angle) kills the swing, and SetAnimationState(true) restarts it. Clicks on the
 * parent of the "Model" transform raise Clicked, and those subscribers are dropped when the icon
 * returns to the pool.
 */
using System;
using DG.Tweening;
using Planet.View.Entity;
using Planet.View.Game.Shared;
using Planet.Tools.Extensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.PlayerIcon
{
    public class PlayerIcon : RuntimeInstantiatedItem, IPlayerIcon
    {
        [Specify("Model/Model", CreateIfMissing = true)]
        private GameObject _modelGO = null;

        [Specify("Model")]
        private Transform _transform = null;

        private const string DefaultShader = "Unlit/Texture";

        private readonly IPlayerBody _playerBody;
        protected IPlayerBody PlayerBody { get { return _playerBody; } }

        private Renderer[] _renderers = null;
        /// <summary>
        /// The renderer list is built on first access and cached, so renderers added under the
        /// model afterwards are not tinted by SetColor.
        /// </summary>
        private Renderer[] Renderers { get { return _renderers ?? (_renderers = _transform.GetComponentsInChildrenRecursively<Renderer>()); } }

        /// <summary>
        /// The sign flips before each tween, so the first swing heads to +20, the next to -20, and
        /// so on.
        /// </summary>
        private int _angle = -20;
        private Color _color = Color.white;
        /// <summary>
        /// True while the looping tween chain should run. It stops SetAnimationState from starting
        /// a second chain and makes StopRotation a no-op when already stopped.
        /// </summary>
        private bool _isRotating = true;
        
        public event Action Clicked;

        public PlayerIcon(TestableGameObject obj, IPlayerBody playerBody) : base(obj)
        {
            _playerBody = playerBody;
            _playerBody.SetParentTransform(_modelGO);
            _playerBody.SetLayer(Obj.layer);
            _playerBody.BlobShadowProjector.SetActive(false);
            PlayerBody.Animator.speed = 0.35f;
            Rotate();
            
            // The listener sits on the parent of the Model transform, so clicks on that object
            // raise Clicked.
            UIEventListener.Get(_transform.parent.gameObject).onClick += delegate { OnClick(); };
            PlayerBody.BodyRenderer.material.shader = Shader.Find(DefaultShader);
        }


        /// <summary>
        /// This is write-only. True paints every cached renderer black, and false paints them
        /// white.
        /// </summary>
        public bool Blackened { set { SetColor(value ? Color.black : Color.white); } }

        public void EnablePlayerRenderer(bool state)
        {
            PlayerBody.BodyRenderer.gameObject.SetActive(state);
        }

        public void Initialize(Texture texture)
        {
            SetSkin(texture);
            SetAnimationState(true);
            Blackened = false;
        }

        public void Rotate(float angle)
        {
            StopRotation();
            _transform.Rotate(0, angle, 0);
        }

        public void SetAnimationState(bool state)
        {
            PlayerBody.Animator.enabled = state;

            // Disabling the animator leaves the swing running; only enabling it can restart a
            // rotation that Rotate(angle) stopped.
            if (state)
            {
                // MovementSpeed is set only when the animator is active in the hierarchy, since
                // the pooled object may be inactive.
                if (PlayerBody.Animator.isActiveAndEnabled)
                {
                    PlayerBody.Animator.SetFloat("MovementSpeed", 1);
                }

                if (!_isRotating)
                {
                    _isRotating = true;
                    Rotate();
                }
            }
        }

        public void SetColor(Color color)
        {
            // Returns early when the color is unchanged. _color starts white, so Blackened = false
            // on a fresh icon touches no materials.
            if (_color == color)
            {
                return;
            }

            _color = color;

            for (int i = 0, count = Renderers.Length; i < count; i++)
            {
                // Renderer.material yields a per-renderer material instance, so tinting one icon
                // does not recolor others that share the asset.
                Renderers[i].material.color = color;
            }
        }

        public void SetSkin(Texture texture)
        {
            PlayerBody.BodyRenderer.material.mainTexture = texture;
        }

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public void OnPutToPool()
        {
            // Clears subscribers so a reused icon never fires handlers from its previous use.
            Clicked = null;
            Enabled = false;
        }

        protected virtual void OnClicked()
        {
            Clicked?.Invoke();
        }

        private void OnClick()
        {
            OnClicked();
        }

        private void Rotate()
        {
            _angle = -_angle;
            // This is a 3-second tween to the new yaw. OnComplete calls Rotate again to continue
            // the swing, and SetUpdate(true) runs it on unscaled time, so it keeps moving when
            // Time.timeScale is zero.
            _transform.DORotate(new Vector3(_transform.localRotation.x, _angle, _transform.localRotation.z),
                                3, RotateMode.Fast).OnComplete(Rotate).SetUpdate(true);
        }

        private void StopRotation()
        {
            if (!_isRotating)
            {
                return;
            }

            _isRotating = false;
            // Killing the tweens on the transform also ends the OnComplete chain that keeps the
            // swing going.
            DOTween.Kill(_transform);
        }
    }
}
