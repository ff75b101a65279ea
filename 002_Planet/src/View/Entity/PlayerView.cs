using System;
using System.Collections.Generic;
using DG.Tweening;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Model.Map.Block.Material;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// The local player as seen on screen. It joins the player's game object, its move component,
    /// the camera view and the animation view of the hand or body, and passes their events on.
    /// First and third person differ in the camera, the renderer and the death view the subclasses
    /// give it.
    /// </summary>
    public abstract class PlayerView : IPlayerView
    {
        /// <summary>
        /// Used only on the first death; later deaths reuse the IPlayerDeath it created.
        /// </summary>
        private readonly IGenericFactory<IPlayerDeath> _playerDeathFactory;
        private readonly IUnityEventService _unityEventService;

        /// <summary>
        /// Camera position at the last reported change, compared on every LateUpdate.
        /// </summary>
        private Vector3 _lastCameraPosition;
        /// <summary>
        /// The running field-of-view tween, killed before any new value so two changes never fight
        /// over the camera.
        /// </summary>
        private Tween _fieldOfViewTween;
        /// <summary>
        /// Null until a subclass assigns PlayerRendererView; members that read it before then
        /// throw.
        /// </summary>
        private IAnimationView _playerRendererView;

        protected PlayerView(IPlayer player, IPlayerEntity playerEntity, IPlayerMoveComponent playerMoveComponent,
            IUnityEventService unityEventService, IGenericFactory<IPlayerDeath> playerDeathFactory)
        {
            Player = player;
            PlayerEntity = playerEntity;
            PlayerMoveComponent = playerMoveComponent;
            _unityEventService = unityEventService;
            _playerDeathFactory = playerDeathFactory;

            // Camera wraps the entity's camera object, so Camera.Position follows it and drives
            // CameraPositionChange.
            Camera = new UnityTransform(playerEntity.CameraObj);
            CurrentToolType = ToolType.None;

            // Every subscription here has a matching removal in ResetSubscription; add or drop
            // both together.
            PlayerEntity.Grounded += OnGrounded;
            PlayerMoveComponent.Jumped += OnJumped;
            // Moves go straight to the entity rather than through this view, and are removed the
            // same way.
            PlayerMoveComponent.MoveEntity += PlayerEntity.MoveEntity;
            PlayerMoveComponent.PlayStepSound += OnPlayStepSound;
            PlayerMoveComponent.TransformChanged += OnTransformChanged;
            _unityEventService.ApplicationFocus += OnApplicationFocus;
            _unityEventService.LateUpdate += UnityEventServiceOnLateUpdate;
        }

        #region Events

        public event Action AnimationBlockHit;
        public event Action<Vector3> CameraPositionChange;
        public event Action Jumped;
        public event Action Grounded;
        public event Action<BlockMaterial> PlayStepSound;
        public event Action<PlayerMove> TransformChanged;
        public event Action<float> RangeWeaponCharged;
        public event Action<bool> ApplicationFocus;

        #endregion

        #region Properties

        public AudioListener AudioListener => PlayerEntity.AudioListener;

        public ITransform Body { get; protected set; }

        /// <summary>
        /// The camera container; its rotation is where the player looks.
        /// </summary>
        public ITransform Camera { get; }

        public ToolType CurrentToolType { get; private set; }

        public bool Enabled
        {
            get => PlayerEntity.Enabled;
            // The getter asks PlayerEntity alone; the setter also switches the renderer view,
            // which must be assigned by then.
            set
            {
                PlayerEntity.Enabled = value;
                PlayerRendererView.Enabled = value;
            }
        }

        public ITransform Head { get; protected set; }

        public float HighlightSize => PlayerCameraView.HighlightSize;

        public float InteractionLength => PlayerCameraView.InteractionLength;

        public bool Invisibility
        {
            get => PlayerRendererView.Invisibility;
            set => PlayerRendererView.Invisibility = value;
        }

        public bool IsCameraAnimated => PlayerCameraView.IsCameraAnimated;

        public ItemStack ItemStack => PlayerRendererView.ItemStack;

        public Vector3i KillerPosition { get; set; }

        public PlayerViewMode PlayerCameraMode => PlayerCameraView.ViewMode;

        public bool Respawning { get; set; }

        /// <summary>
        /// Centre of the player as last sent to the server.
        /// </summary>
        public Vector3 ServerPosition => PlayerMoveComponent.LastCenterPosition;

        public Transform ToolEndPoint => PlayerRendererView.ToolEndPoint;

        protected IPlayer Player { get; }

        protected IPlayerCameraView PlayerCameraView { get; set; }

        /// <summary>
        /// Created on the first death and kept for the next ones.
        /// </summary>
        protected IPlayerDeath PlayerDeath { get; private set; }

        protected IPlayerEntity PlayerEntity { get; }

        protected IPlayerMoveComponent PlayerMoveComponent { get; }

        /// <summary>
        /// The hand in first person or the body in third person.
        /// </summary>
        protected IAnimationView PlayerRendererView
        {
            get => _playerRendererView;
            // Handlers move from the old view to the new one, so a replaced view no longer raises
            // events here; assigning the same view again removes and re-adds them, never doubling.
            // The value must not be null, as subscribing on it would throw.
            set
            {
                if (_playerRendererView != null)
                {
                    _playerRendererView.AnimationHitTargetBlock -= OnAnimationBlockHit;
                    _playerRendererView.RangeWeaponCharged -= OnRangeWeaponCharged;
                }

                _playerRendererView = value;
                _playerRendererView.AnimationHitTargetBlock += OnAnimationBlockHit;
                _playerRendererView.RangeWeaponCharged += OnRangeWeaponCharged;
            }
        }

        #endregion

        #region Methods

        public void AttackAnimation()
        {
            PlayerRendererView.AttackAnimation();
        }

        /// <summary>
        /// A block placed or removed where the player stands changes what the body touches, so
        /// the move component checks the position again.
        /// </summary>
        public void BlockWithPlayerChanged()
        {
            PlayerMoveComponent.CheckPositionChange();
        }

        public void BuildAnimation(bool once)
        {
            PlayerRendererView.BuildAnimation(once);
        }

        public Color32 CalcPotionLiquidColor(IList<protocol.pStatusEffect> effects)
        {
            return PlayerEntity.CalcPotionLiquidColor(effects);
        }

        public void CancelShooting()
        {
            PlayerRendererView.StopRangeWeaponAnimation();
        }

        public bool CanInteract(Vector3 position)
        {
            return PlayerCameraView.CanInteract(position);
        }

        /// <summary>
        /// Casting swings the rod, and the swing's hit is what throws the hook; pulling it back
        /// shows the closed rod again.
        /// </summary>
        public void CastHook(bool active)
        {
            // The tool type is set before SetItem so the rod is shown cast or closed; the swing
            // starts only after that, with the cast rod in hand.
            CurrentToolType = active ? ToolType.FishingRodCast : ToolType.FishingRod;
            PlayerRendererView.SetItem(PlayerRendererView.ItemStack, CurrentToolType);
            if (active)
            {
                PlayerRendererView.AttackAnimation();
            }
        }

        public virtual void ChargingRangeWeapon()
        {
            PlayerRendererView.PlayChargeRangeWeaponAnimation();
        }

        public void DigAnimation(bool once)
        {
            PlayerRendererView.DigAnimation(once);
        }

        public void EatingStart()
        {
            PlayerRendererView.EatAnimation();
        }

        public void EatingStop()
        {
            PlayerRendererView.StopEatAnimation();
        }

        public void HideParticles()
        {
            PlayerRendererView.HideParticles();
        }

        /// <summary>
        /// Prepares the view for a life of the player: camera, renderer and movement start from the
        /// player's current state.
        /// </summary>
        public void Initialize(IEnvironmentController environmentController, GameType gameType)
        {
            // Camera view first, then renderer, then movement with Camera and Body; Body comes
            // from the subclass and must be set by now.
            PlayerCameraView.Init(PlayerEntity.Camera, Camera, PlayerEntity.TweenPositionCamera,
                PlayerEntity.TweenRotationCamera, gameType);
            PlayerRendererView.Init(environmentController);
            PlayerMoveComponent.Initialize(Camera, Body);
            // The position is taken after the reset, so the first LateUpdate does not report the
            // reset as a camera move.
            PlayerCameraView.Reset();
            _lastCameraPosition = Camera.Position;
        }

        public void Look(Vector3 rotation)
        {
            PlayerCameraView.Look(rotation);
        }

        public void PlayBubblesParticle()
        {
            PlayerRendererView.PlayBubblesParticle();
        }

        public void PlayStatusEffectWithColor(Color color)
        {
            PlayerRendererView.PlayStatusEffectWithColor(color);
        }

        public void Reset()
        {
            PlayerCameraView.Reset();
            // PlayerDeath stays null until the first death.
            PlayerDeath?.Reset();
        }

        /// <summary>
        /// Stops the particles of status effects, burning and bubbles, e.g. before the view is
        /// swapped for the other camera mode.
        /// </summary>
        public void ResetEffects()
        {
            PlayerRendererView.StopStatusEffect();
            PlayerRendererView.SetBurningParticle(false);
            PlayerRendererView.StopBubblesParticle();
        }

        /// <summary>
        /// Detaches the view from the events of its parts, so a view that is being replaced no
        /// longer reacts to them.
        /// </summary>
        public void ResetSubscription()
        {
            // Mirrors the constructor: whatever is subscribed there must be removed here too.
            PlayerEntity.Grounded -= OnGrounded;
            PlayerMoveComponent.Jumped -= OnJumped;
            PlayerMoveComponent.MoveEntity -= PlayerEntity.MoveEntity;
            PlayerMoveComponent.PlayStepSound -= OnPlayStepSound;
            PlayerMoveComponent.TransformChanged -= OnTransformChanged;
            _unityEventService.ApplicationFocus -= OnApplicationFocus;
            _unityEventService.LateUpdate -= UnityEventServiceOnLateUpdate;
            // The renderer view may never have been assigned.
            if (_playerRendererView != null)
            {
                _playerRendererView.AnimationHitTargetBlock -= OnAnimationBlockHit;
                _playerRendererView.RangeWeaponCharged -= OnRangeWeaponCharged;
            }
        }

        public void RestoreCameraPosition()
        {
            PlayerCameraView.Reset();
        }

        public void RotateElytra(float angle)
        {
            PlayerRendererView.RotateElytra(angle);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return PlayerCameraView.GetRayFromHead(position);
        }

        public void SetBurningParticle(bool isBurning)
        {
            PlayerRendererView.SetBurningParticle(isBurning);
        }

        /// <summary>
        /// The same item and tool are not shown again unless forced.
        /// </summary>
        public void SetCurrentItem(ItemStack itemStack, ToolType toolType, bool force = false)
        {
            // With no item shown the comparison is skipped, so the first item is always set.
            if (!force && CurrentToolType == toolType && PlayerRendererView.ItemStack != null &&
                PlayerRendererView.ItemStack.IsItemEqual(itemStack))
            {
                return;
            }

            CurrentToolType = toolType;
            PlayerRendererView.SetItem(itemStack, toolType);
        }

        public void SetFarClip(float fogDistance)
        {
            // Nothing beyond the fog distance is drawn.
            PlayerEntity.Camera.farClipPlane = fogDistance;
        }

        public void SetFieldOfView(int value)
        {
            // Stops a running tween so it cannot overwrite this value on a later frame.
            _fieldOfViewTween?.Kill();
            PlayerEntity.Camera.fieldOfView = value;
        }

        public void SetFieldOfView(int value, float duration)
        {
            _fieldOfViewTween?.Kill();
            // The camera is read once, so the tween keeps driving this same camera.
            var camera = PlayerEntity.Camera;
            _fieldOfViewTween = DOTween.To(() => camera.fieldOfView, x => camera.fieldOfView = x, value, duration);
        }

        public void SetHandItemVisible(bool state)
        {
            PlayerRendererView.SetVisionMode(state);
        }

        public virtual void SetLight(Color32 lightColor)
        {
            PlayerRendererView.ChangeLightLevel(lightColor);
        }

        public void SetModelPitchAngle(float angle)
        {
            PlayerRendererView.SetModelPitchAngle(angle);
        }

        public void SetOptionsConditionForShadow(bool state)
        {
            PlayerRendererView.SetOptionsConditionForShadow(state);
        }

        public abstract void SetPlayerModelSkin(Texture texture);

        /// <summary>
        /// Puts the player there at once instead of gliding to it.
        /// </summary>
        public void SetPosition(Vector3 value)
        {
            // NextPosition is set with the transform, so the entity's next target matches where it
            // now stands.
            PlayerEntity.NextPosition = value;
            PlayerEntity.Obj.Transform.Position = value;
        }

        public void SetThirdCameraDistance(int value)
        {
            PlayerCameraView.SetThirdCameraDistance(value);
        }

        public void ShowParticles()
        {
            PlayerRendererView.ShowParticles();
        }

        public virtual void StartDieAnimation()
        {
            // Created lazily on the first death; the killer position is passed on every death.
            if (PlayerDeath == null)
            {
                PlayerDeath = _playerDeathFactory.Create();
            }

            PlayerDeath.KillerPosition = KillerPosition;
        }

        public void StopBubblesParticle()
        {
            PlayerRendererView.StopBubblesParticle();
        }

        public void StopDieAnimation()
        {
            PlayerDeath?.StopDieAnimation();
        }

        public void StopDigAnimation()
        {
            PlayerRendererView.StopDigAnimation();
        }

        public void StopStatusEffect()
        {
            PlayerRendererView.StopStatusEffect();
        }

        public void SwordAttackAnimation()
        {
            PlayerRendererView.SwordAttackAnimation();
        }

        public void TryToLaunchArrow()
        {
            PlayerRendererView.TryToLaunchArrow();
        }

        public void TwitchCamera()
        {
            PlayerCameraView.TwitchCamera();
        }

        public virtual void UpdateArmor(ItemStack[] armors)
        {
            PlayerRendererView.ChangeArmor(armors);
        }

        public void UpdateCamera()
        {
            PlayerCameraView.Update();
        }

        public void UpdateSkin()
        {
            PlayerRendererView.UpdateSkin();
        }

        public void UpdateWalkAnimDirection(bool isMoveBackward = false)
        {
            PlayerRendererView.UpdateWalkAnimDirection(isMoveBackward);
        }

        public virtual void WalkAnimation(bool state, bool isSneaking = false)
        {
            PlayerRendererView.WalkAnimation(state, isSneaking);
        }

        public virtual IList<IReleasable> Release()
        {
            ResetSubscription();
            // Killed so the tween no longer writes to a released camera.
            _fieldOfViewTween?.Kill();

            // The parts are handed back for the caller to release; PlayerDeath only if a death
            // created it.
            var list = new List<IReleasable> { PlayerMoveComponent, PlayerCameraView, PlayerRendererView, PlayerEntity };
            if (PlayerDeath != null)
            {
                list.Add(PlayerDeath);
            }

            return list;
        }

        #endregion

        #region Private methods

        private void OnAnimationBlockHit()
        {
            AnimationBlockHit?.Invoke();
        }

        private void OnApplicationFocus(bool focus)
        {
            ApplicationFocus?.Invoke(focus);
        }

        private void OnGrounded()
        {
            Grounded?.Invoke();
        }

        private void OnJumped()
        {
            Jumped?.Invoke();
        }

        private void OnPlayStepSound(BlockMaterial blockMaterial)
        {
            PlayStepSound?.Invoke(blockMaterial);
        }

        private void OnRangeWeaponCharged(float strength)
        {
            RangeWeaponCharged?.Invoke(strength);
        }

        private void OnTransformChanged(PlayerMove move)
        {
            TransformChanged?.Invoke(move);
        }

        /// <summary>
        /// Reports a camera that has moved since the last frame, after the movement of this frame.
        /// </summary>
        private void UnityEventServiceOnLateUpdate()
        {
            var position = Camera.Position;
            // Unity's Vector3 == treats vectors within about 1e-5 as equal, and
            // _lastCameraPosition is kept on equality, so tiny steps add up until they pass that
            // and are reported together.
            if (position == _lastCameraPosition)
            {
                return;
            }

            _lastCameraPosition = position;
            CameraPositionChange?.Invoke(position);
        }

        #endregion
    }
}
