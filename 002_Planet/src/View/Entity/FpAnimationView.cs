/*
 * Drives the first-person hand. It picks the mesh, material and pose for the held item, plays the
 * hand's named clips for digging, building, walking, eating and bow or crossbow charging, and
 * raises clip events as AnimationHitTargetBlock and RangeWeaponCharged. The constructor subscribes
 * to the hand's animation events and to LateUpdate, and Release removes those same subscriptions
 * and returns the objects it holds. The charging state lives on the player as
 * RangeWeaponIsCharging and is shared between the public calls and the clip callbacks. Init must
 * supply the environment controller before light tinting or eating particles can work, and several
 * public members have empty bodies.
 */
#pragma warning disable 168, 219
#pragma warning disable 414, 649
#pragma warning disable 1591

#region

namespace Planet.View.Entity
{
    using System;
    using System.Collections.Generic;
    using Planet.Controller;
    using Planet.Controller.Environment;
    using Planet.Controller.Game.Survival;
    using Planet.Enums;
    using Planet.Enums.View;
    using Planet.Model.Atlas;
    using Planet.Model.Entity;
    using Planet.Model.Map.Block.Builder;
    using Planet.Model.Map.Item;
    using Planet.Model.Map.Item.Data;
    using Planet.Tools;
    using Planet.Tools.Extensions;
    using Planet.Tools.Map;
    using Planet.View.SFX;
    using UnityEngine;
    using Zenjector.Interface;

    #endregion

    public class FpAnimationView : IAnimationView
    {
        /// <summary>
        /// These are clip names looked up in the hand's Animation component; each one must exist
        /// there, because its state is indexed and written to directly.
        /// </summary>
        private const string DigAnimationStr = "DigTool";
        private const string WalkAnimationStr = "WalkTool";
        private const string EatBeginStr = "EatBegin";
        private const string EatDoStr = "EatDo";
        private const string EatEndStr = "EatEnd";
        private const string BowBeginStr = "BowBegin";
        private const string BowEndStr = "BowEnd";
        private const string BowLoopStr = "BowLoop";
        private const string CrossbowAnimation = "CrossbowCharging";
        private const string BuildAnimationStr = "BuildTool";

        /// <summary>
        /// These ids select the bow and crossbow branches of the charging code and the helmet block
        /// id that shows the pumpkin overlay.
        /// </summary>
        private const int BowId = 261;
        private const int CrossbowId = 471;
        private const int PumpkinBlockId = 86;

        private readonly IAtlasResources _atlasResources;
        private readonly IEatingSfxView _eatingSfxView;
        private readonly IHandBuilder _handBuilder;
        private readonly IItemSet _itemSet;
        private readonly IPlayer _player;

        private readonly IPlayerEntity _playerEntity;
        private readonly IGenericFactory<IPumpkinBlurController> _pumpkinBlurFactory;
        private readonly IToolMeshFactory _toolMeshFactory;
        private readonly IUnityEventService _unityEventService;

        /// <summary>
        /// The value is 0 while the hand is empty, otherwise the held item's id. The bow and
        /// crossbow callbacks check it, so events from a clip left over after an item swap are
        /// ignored.
        /// </summary>
        private int _currentToolId;
        private bool _enabled;
        private IEnvironmentController _environmentController;
        /// <summary>
        /// BowStepTwo sets this flag. It lets TryToLaunchArrow report full strength 1 instead of
        /// the BowBegin clip's progress.
        /// </summary>
        private bool _isBowFullyCharged;
        private IPlayerHand _playerHand;
        private IPumpkinBlurController _pumpkinBlur;
        /// <summary>
        /// This flag allows a bow to report its strength only once per charge;
        /// PlayChargeRangeWeaponAnimation clears it.
        /// </summary>
        private bool _isArrowLaunched;

        /// <summary>
        /// The bare hand geometry is built into this mesh once, and SetSkin reuses it each time the
        /// hand becomes empty.
        /// </summary>
        private readonly Mesh _emptyHandMesh = new Mesh();

        public FpAnimationView(
            IPlayerHand playerHand,
            IHandBuilder handBuilder,
            IAtlasResources atlasResources,
            IPlayerEntity playerEntity,
            IItemSet itemSet,
            IToolMeshFactory toolMeshFactory,
            IPlayer player,
            IUnityEventService unityEventService,
            IGenericFactory<IPumpkinBlurController> pumpkinBlurFactory,
            IEatingSfxView eatingSfxView)
        {
            PlayerMode = PlayerViewMode.FirstPersonMode;
            _playerEntity = playerEntity;
            _player = player;
            _atlasResources = atlasResources;
            _handBuilder = handBuilder;
            _pumpkinBlurFactory = pumpkinBlurFactory;
            _eatingSfxView = eatingSfxView;
            _unityEventService = unityEventService;
            ItemStack = ItemStack.Empty;
            _itemSet = itemSet;
            _toolMeshFactory = toolMeshFactory;
            _playerHand = playerHand;

            _eatingSfxView.SetParentTransform(_playerHand.ModelGameObject);

            // The held-item child gets a fixed scale and offset, and the hand gets the same -80°
            // yaw that SetItem restores for an empty hand.
            _playerHand.ItemGameObjectTransform.localScale = new Vector3(
                0.62f,
                0.62f,
                0.62f);
            _playerHand.ItemGameObjectTransform.localPosition = new Vector3(
                1F,
                -0.87f,
                1.5f);
            _playerHand.ModelGameObject.transform.localRotation = Quaternion.Euler(0, -80, 0);

            _handBuilder.BuildTool().ToMesh(_emptyHandMesh, _playerHand.ModelRenderer);
            _emptyHandMesh.RecalculateNormals();

            // The build clip is placed on layer 1 so it takes precedence over clips on the default
            // layer 0, such as walking.
            if (_playerHand.Animation != null)
            {
                _playerHand.Animation[BuildAnimationStr].layer = 1;
            }

            _playerHand.AnimationEventHandler.HitTargetBlock += OnAnimationHitTargetBlock;
            _playerHand.AnimationEventHandler.Eat += OnAnimationEat;
            _playerHand.AnimationEventHandler.BowStepOne += OnAnimationBowStepOne;
            _playerHand.AnimationEventHandler.BowStepTwo += OnAnimationBowStepTwo;
            _playerHand.AnimationEventHandler.CrossbowStep1 += AnimationEventHandlerOnCrossbowStep1;
            _playerHand.AnimationEventHandler.CrossbowStep2 += AnimationEventHandlerOnCrossbowStep2;
            _playerHand.AnimationEventHandler.CrossbowStep3 += AnimationEventHandlerOnCrossbowStep3;

            // The tool tip is tracked in LateUpdate, so it follows the pose the animation produced
            // in that frame.
            _unityEventService.LateUpdate += TransformToolEndPoint;

            // _enabled is still false at this point, so the hand starts hidden until Init sets
            // Enabled to true.
            SetVisionMode(Enabled);
        }

        public event Action AnimationHitTargetBlock;

        public event Action<float> RangeWeaponCharged;

        /// <summary>
        /// The controller is created only on the first pumpkin put-on, and Release returns it only
        /// if it exists.
        /// </summary>
        private IPumpkinBlurController PumpkinBlur => _pumpkinBlur ?? (_pumpkinBlur = _pumpkinBlurFactory.Create());

        /// <summary>
        /// Reading this property never creates the controller; with none, the overlay counts as not
        /// shown.
        /// </summary>
        private bool PumpkinBlurIsShown => _pumpkinBlur != null && _pumpkinBlur.View.IsShown;

        /// <summary>
        /// This holds the last state passed to WalkAnimation, even when walking was suppressed.
        /// StopEatAnimation and StopRangeWeaponAnimation use it to queue walking again.
        /// </summary>
        private bool IsWalk { get; set; }

        public bool Enabled
        {
            get => _enabled;

            set
            {
                _enabled = value;
                SetVisionMode(value);
            }
        }

        public bool Invisibility { get; set; }

        public ItemStack ItemStack { get; private set; }

        public PlayerViewMode PlayerMode { get; protected set; }

        public Transform ToolEndPoint => _playerEntity.ToolEndPoint;

        public void AttackAnimation()
        {
            DigAnimation(true);
        }


        /// <summary>
        /// Repeated calls during a charge are ignored, so the clip is not restarted.
        /// </summary>
        public void PlayChargeRangeWeaponAnimation()
        {
            if (_player.RangeWeaponIsCharging)
            {
                return;
            }

            _player.RangeWeaponIsCharging = true;
            _isBowFullyCharged = false;
            _isArrowLaunched = false;

            // For a bow the mesh starts at step one, and the BowStepOne and BowStepTwo events
            // advance it. The crossbow clip is rewound because StopRangeWeaponAnimation leaves it
            // at its last frame.
            switch (_currentToolId)
            {
                case BowId:
                    _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.BowStepOne];
                    _playerHand.Animation.Play(BowBeginStr);
                    break;

                case CrossbowId:
                    _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.CrossbowStep1];

                    _playerHand.Animation.Rewind(CrossbowAnimation);
                    _playerHand.Animation.Play(CrossbowAnimation);
                    break;
            }
        }

        public void BuildAnimation(bool once)
        {
            // With once set to false the clip uses ClampForever and holds its last frame until
            // StopBuildAnimation switches it back to Once.
            _playerHand.Animation[BuildAnimationStr].wrapMode = once ? WrapMode.Once : WrapMode.ClampForever;
            _playerHand.Animation.Play(BuildAnimationStr);
        }

        public void ChangeArmor(ItemStack[] armors)
        {
            // The overlay toggles only when its state differs from whether slot 0 holds
            // PumpkinBlockId. For example, with the overlay hidden and a pumpkin in slot 0, false
            // != true gives PumpkinPutOn(true). The armors array must have at least one entry.
            if (PumpkinBlurIsShown != (armors[0].Item.BlockId == PumpkinBlockId))
            {
                PumpkinPutOn(!PumpkinBlurIsShown);
            }
        }

        public void ChangeLightLevel(Color lightColor)
        {
            // Calls made before Init has supplied the controller leave the hand's colour
            // unchanged.
            if (_environmentController != null)
            {
                foreach (var material in _playerHand.ModelRenderer.materials)
                {
                    material.color = lightColor;
                }
            }
        }

        public void DigAnimation(bool once)
        {
            var state = _playerHand.Animation[DigAnimationStr];

            // A dig that is already looping (ClampForever) is left running; a later request to
            // play it once does not shorten it.
            if (_playerHand.Animation.IsPlaying(DigAnimationStr) && state.wrapMode == WrapMode.ClampForever)
            {
                return;
            }

            state.wrapMode = once ? WrapMode.Once : WrapMode.ClampForever;

            _playerHand.Animation.Play(DigAnimationStr);
        }

        public void EatAnimation()
        {
            // EatBegin plays first, and EatDo is queued after it and held with ClampForever until
            // StopEatAnimation sets it to Once.
            _playerHand.Animation.Play(EatBeginStr);
            _playerHand.Animation[EatDoStr].wrapMode = WrapMode.ClampForever;
            _playerHand.Animation.PlayQueued(EatDoStr);
            
            _emptyHandMesh.RecalculateNormals();
        }

        public void HideParticles()
        {
            // Particles are hidden by setting the texture scale to zero, and ShowParticles
            // restores it to one; the system itself keeps running.
            _playerEntity.StatusEffect.GetComponent<Renderer>().material.mainTextureScale = Vector2.zero;
        }

        public void Init(IEnvironmentController environmentController)
        {
            _environmentController = environmentController;
            // Init stops the walk clip, shows the hand through Enabled, and clears any charge left
            // from before.
            WalkAnimation(false, false);

            Enabled = true;

            _isBowFullyCharged = false;
            _player.RangeWeaponIsCharging = false;
        }

        public void PlayBubblesParticle()
        {
            _playerEntity.BubblesParticle.Play();
        }

        public void PlayStatusEffectWithColor(Color color)
        {
            // The effect object is deactivated first, so the new lifetime and colour are set
            // before it is activated again.
            StopStatusEffect();

            var main = _playerEntity.StatusEffect.main;
            main.startLifetime = Invisibility ? 20 : 5;
            main.startColor = color;
            _playerEntity.StatusEffect.gameObject.SetActive(true);
        }

        public void RotateElytra(float angle)
        {
        }

        public void SetBurningParticle(bool isBurning)
        {
            // The particle system is changed only on a transition, so a running fire effect is not
            // restarted.
            if (isBurning && _playerEntity.BurningParticle.isStopped)
            {
                _playerEntity.BurningParticle.Play();
            }
            else if (!isBurning && _playerEntity.BurningParticle.isPlaying)
            {
                _playerEntity.BurningParticle.Stop();
            }
        }

        public void SetItem(ItemStack itemStack, ToolType toolType)
        {
            ItemStack = itemStack;

            _playerHand.ModelFilter.mesh = null;

            // Swapping items during a charge rewinds and samples the clips, then stops them, so
            // the new item does not keep a half-drawn pose.
            if (_player.RangeWeaponIsCharging)
            {
                _playerHand.Animation.Rewind();
                _playerHand.Animation.Play();
                _playerHand.Animation.Sample();
                _playerHand.Animation.Stop();
            }


            // An empty hand restores the bare-hand pose and skin and resets _currentToolId to 0.
            // Its visibility is then set by SetSkin, which also considers Invisibility.
            if (ItemStack.IsEmpty)
            {
                _playerHand.ModelGameObject.transform.localPosition = Vector3.zero;
                _playerHand.ModelGameObject.transform.localRotation = Quaternion.Euler(0, -80, 0);
                _playerHand.ModelGameObject.transform.localScale = Vector3.one;
                SetSkin();

                _currentToolId = 0;

                return;
            }

            _playerHand.ModelGameObject.SetActive(Enabled);

            _currentToolId = ItemStack.Item.Id;

            var item = ItemStack.Item;

            // A crossbow with RGB set uses the fixed offsets on ItemCrossbow; every other item
            // uses its own hand correction values.
            if (item.Id == CrossbowId && ItemStack.RGB != null)
            {
                _playerHand.ModelGameObject.transform.localPosition = ItemCrossbow.FPOffsetPosition;
                _playerHand.ModelGameObject.transform.localRotation = ItemCrossbow.FPRotation;
            }
            else
            {
                _playerHand.ModelGameObject.transform.localPosition = item.HandViewItemCorrectionPosition;
                _playerHand.ModelGameObject.transform.localRotation = Quaternion.Euler(item.HandViewItemCorrectionRotate);
            }

            _playerHand.ModelGameObject.transform.localScale = item.HandViewItemCorrectionScale;

            // Items without a tool type build their own mesh and set up the renderer themselves.
            if (toolType.Equals(ToolType.None))
            {
                var block = item.BuildMesh(
                    ItemStack.ItemDamage,
                    itemStack.RGB,
                    _playerHand.ModelRenderer);

                _playerHand.ModelFilter.sharedMesh = block;
                
                return;
            }

            _playerHand.ModelFilter.sharedMesh = null;

            // If the id is not an ItemTool in the item set, an error is logged and the hand is
            // left with no mesh.
            var tool = _itemSet[_currentToolId] as ItemTool;

            if (tool == null)
            {
                SLogger.LogError(
                    SLogger.LogComponents.Blocks,
                    $"Tool with id: {_currentToolId} not found in ItemSet!!!");
                return;
            }

            // The renderer is reduced to one material slot, so the tool atlas material is the only
            // one drawn.
            if (_playerHand.ModelRenderer.sharedMaterials.Length > 1)
            {
                _playerHand.ModelRenderer.sharedMaterials = new Material[1];
            }

            _playerHand.ModelFilter.mesh = _toolMeshFactory[toolType];
            _playerHand.ModelRenderer.sharedMaterial = _atlasResources.ToolArmorAtlas.Material;
            var rect = _atlasResources.GetToolArmorTextureRect(tool.TextureName);
            // The texture is mapped to the tool's sub-rectangle of the atlas. For example, rect
            // (0.25, 0.5, 0.125, 0.125) gives offset (0.25, 0.5) and scale (0.125, 0.125).
            _playerHand.ModelRenderer.material.mainTextureOffset = new Vector2(rect.xMin, rect.yMin);
            _playerHand.ModelRenderer.material.mainTextureScale = new Vector2(rect.width, rect.height);
        }

        public void SetModelPitchAngle(float angle)
        {
        }

        public void SetOptionsConditionForShadow(bool state)
        {
        }

        public void SetPlayerBody(IPlayerBody playerBody)
        {
        }

        public void SetVisionMode(bool isVisible)
        {
            _playerHand.ModelGameObject.SetActive(isVisible);

            // When the hand reappears while the player is still digging, the looping dig clip is
            // resumed.
            if (isVisible && _player.IsDigging)
            {
                DigAnimation(false);
            }
        }

        public void ShowParticles()
        {
            _playerEntity.StatusEffect.GetComponent<Renderer>().material.mainTextureScale = Vector2.one;
        }

        public void StopRangeWeaponAnimation()
        {
            // The call is ignored unless a charge is active, so it is safe to call from
            // TryToLaunchArrow and from item input alike.
            if (!_player.RangeWeaponIsCharging)
            {
                return;
            }

            _player.RangeWeaponIsCharging = false;

            switch (_currentToolId)
            {
                case BowId:
                    _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.Bow];

                    // Setting BowLoop to once ends the ping-pong loop queued by
                    // OnAnimationBowStepTwo, and then BowEnd plays.
                    _playerHand.Animation[BowLoopStr].wrapMode = WrapMode.Once;
                    _playerHand.Animation.Play(BowEndStr);

                    break;

                case CrossbowId:
                    // The crossbow keeps its loaded mesh only when RGB is set; otherwise it
                    // returns to step one. Its clip is jumped to the end.
                    var toolType = ItemStack.RGB == null ? ToolType.CrossbowStep1 : ToolType.Crossbow;

                    _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[toolType];
                    _playerHand.Animation[CrossbowAnimation].normalizedTime = 1;
                    break;
            }

            if (IsWalk)
            {
                _playerHand.Animation.PlayQueued(WalkAnimationStr);
            }
        }

        public void StopBubblesParticle()
        {
            if (_playerEntity.BubblesParticle.isPlaying)
            {
                _playerEntity.BubblesParticle.Stop();
            }
        }

        public void StopBuildAnimation()
        {
            // The clip is not cut off; switching it to Once lets the current cycle finish.
            if (_playerHand.Animation[BuildAnimationStr].wrapMode == WrapMode.ClampForever)
            {
                _playerHand.Animation[BuildAnimationStr].wrapMode = WrapMode.Once;
            }
        }

        public void StopDigAnimation()
        {
            if (_playerHand.Animation[DigAnimationStr].wrapMode == WrapMode.ClampForever)
            {
                _playerHand.Animation[DigAnimationStr].wrapMode = WrapMode.Once;
            }
        }

        public void StopEatAnimation()
        {
            // EatDo is switched to Once before EatEnd plays, so it no longer holds its last frame.
            _playerHand.Animation[EatDoStr].wrapMode = WrapMode.Once;
            _playerHand.Animation.Play(EatEndStr);
            if (IsWalk)
            {
                _playerHand.Animation.PlayQueued(WalkAnimationStr);
            }
        }

        public void StopStatusEffect()
        {
            _playerEntity.StatusEffect.gameObject.SetActive(false);
        }

        public void SwordAttackAnimation()
        {
            DigAnimation(true);
        }

        public void TryToLaunchArrow()
        {
            switch (_currentToolId)
            {
                case BowId:
                    if (_isArrowLaunched)
                    {
                        return;
                    }

                    // The bow's strength is 1 when fully charged, otherwise the BowBegin clip's
                    // progress; for example, releasing halfway through gives 0.5.
                    var normalizeTime = _isBowFullyCharged ? 1 : _playerHand.Animation[BowBeginStr].normalizedTime;
                    OnRangeWeaponCharged(normalizeTime);
                    _isArrowLaunched = true;

                    break;

                case CrossbowId:
                    // The crossbow has already reported strength 1 through its CrossbowStep3
                    // event, so launching only ends the charge.
                    StopRangeWeaponAnimation();

                    break;
            }
        }

        public void UpdateSkin()
        {
            // The skin is refreshed only for a bare hand, since a held item hides it.
            if (ItemStack.IsEmpty)
            {
                SetSkin();
            }
        }

        public void UpdateWalkAnimDirection(bool isMoveBackward = false)
        {
        }

        public void WalkAnimation(bool state, bool isSneaking = false)
        {
            // Walking plays only while the player is not eating, charging or sneaking. A running
            // dig is switched to Once and walking is queued after it; otherwise walking
            // cross-fades in.
            if (state && !_player.IsEating && !_player.RangeWeaponIsCharging && !isSneaking)
            {
                if (_playerHand.Animation.IsPlaying(DigAnimationStr))
                {
                    StopDigAnimation();
                    _playerHand.Animation.PlayQueued(WalkAnimationStr);
                }
				else 
                {
				    _playerHand.Animation.CrossFade(WalkAnimationStr);
				}
            }
            else
            {
                _playerHand.Animation.Stop(WalkAnimationStr);
            }

            // The requested state is stored even when the clip was suppressed, so walking can be
            // queued again after eating or charging ends.
            IsWalk = state;
        }

        /// <summary>
        /// Release clears outside subscribers and undoes every subscription made in the
        /// constructor. It returns the pumpkin overlay (if created), the hand and the eating
        /// effects for the caller to release. The hand reference is nulled, so members that touch
        /// the hand cannot be used afterwards.
        /// </summary>
        public IList<IReleasable> Release()
        {
            AnimationHitTargetBlock = null;
            RangeWeaponCharged = null;

            _playerHand.AnimationEventHandler.HitTargetBlock -= OnAnimationHitTargetBlock;
            _playerHand.AnimationEventHandler.Eat -= OnAnimationEat;
            _playerHand.AnimationEventHandler.BowStepOne -= OnAnimationBowStepOne;
            _playerHand.AnimationEventHandler.BowStepTwo -= OnAnimationBowStepTwo;
            _playerHand.AnimationEventHandler.CrossbowStep1 -= AnimationEventHandlerOnCrossbowStep1;
            _playerHand.AnimationEventHandler.CrossbowStep2 -= AnimationEventHandlerOnCrossbowStep2;
            _playerHand.AnimationEventHandler.CrossbowStep3 -= AnimationEventHandlerOnCrossbowStep3;
            _unityEventService.LateUpdate -= TransformToolEndPoint;

            var result = new List<IReleasable>();

            if (_pumpkinBlur != null)
            {
                result.Add(_pumpkinBlur);
            }

            result.Add(_playerHand);
            result.Add(_eatingSfxView);

            _pumpkinBlur = null;
            _playerHand = null;

            return result;
        }

        private void AnimationEventHandlerOnCrossbowStep1()
        {
            // The crossbow events advance the mesh through steps one to three, but only while a
            // crossbow charge is active.
            if (_currentToolId != CrossbowId || !_player.RangeWeaponIsCharging)
            {
                return;
            }
            
            _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.CrossbowStep2];
        }

        private void AnimationEventHandlerOnCrossbowStep2()
        {
            if (_currentToolId != CrossbowId || !_player.RangeWeaponIsCharging)
            {
                return;
            }
            
            _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.CrossbowStep3];
        }

        private void AnimationEventHandlerOnCrossbowStep3()
        {
            if (_currentToolId != CrossbowId || !_player.RangeWeaponIsCharging)
            {
                return;
            }

            // The final crossbow step reports full strength 1 as soon as loading completes.
            OnRangeWeaponCharged(1f);
        }

        private void OnAnimationBowStepOne()
        {
            // The bow events check only the tool id, not the charging flag.
            if (_currentToolId != BowId)
            {
                return;
            }
            
            _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.BowStepTwo];
        }

        private void OnAnimationBowStepTwo()
        {
            if (_currentToolId != BowId)
            {
                return;
            }
            
            _playerHand.ModelFilter.sharedMesh = _toolMeshFactory[ToolType.BowStepThree];

            // After step two, BowLoop ping-pongs behind BowBegin until StopRangeWeaponAnimation
            // sets it to Once.
            _playerHand.Animation[BowLoopStr].wrapMode = WrapMode.PingPong;
            _playerHand.Animation.PlayQueued(BowLoopStr);

            _isBowFullyCharged = true;
        }

        private void OnAnimationEat()
        {
            // Eating particles use the food's face for its damage value. The light is sampled at
            // the player's centre x and z at foot height, which needs the controller supplied by
            // Init.
            if (!ItemStack.Item.IsFood)
            {
                return;
            }

            var face = ItemStack.Item.GetFace(ItemStack.ItemDamage);
            var playerPosition = _player.BoundingBox.center;

            var light =
                (Color32) _environmentController.GetBlockLight(
                    Vector3i.Unity2MapPosition(
                        new Vector3(playerPosition.x, _player.BoundingBox.min.y, playerPosition.z)));

            _eatingSfxView.ShowEatenParticles(face, light);
        }

        private void OnAnimationHitTargetBlock()
        {
            AnimationHitTargetBlock?.Invoke();
        }

        private void TransformToolEndPoint()
        {
            // The tool tip drawn by the hand camera is mapped through viewport space to the point
            // at the same screen spot and depth under the player camera. For example, a tip at
            // viewport (0.8, 0.3, 1.2) lands 1.2 units in front of the player camera at that spot.
            var localPos = _playerHand.Camera.WorldToViewportPoint(_playerHand.ToolEndPoint.position);
            var worldPos = _playerEntity.Camera.ViewportToWorldPoint(localPos);

            _playerEntity.ToolEndPoint.position = worldPos;
        }

        private void OnRangeWeaponCharged(float strength)
        {
            RangeWeaponCharged?.Invoke(strength);
        }

        private void PumpkinPutOn(bool isPutOn)
        {
            // Putting the pumpkin on creates and shows the overlay; taking it off closes the
            // overlay only if one was created.
            if (isPutOn)
            {
                PumpkinBlur.ShowView();
                return;
            }

            _pumpkinBlur?.Close();
        }

        /// <summary>
        /// The bare hand uses the hand atlas material and the prebuilt empty-hand mesh. It is shown
        /// only when Enabled is set and Invisibility is not.
        /// </summary>
        private void SetSkin()
        {
            _handBuilder.UpdateSkin();
            _playerHand.ModelRenderer.sharedMaterial = _atlasResources.HandAtlas.Material;
            _playerHand.ModelFilter.sharedMesh = _emptyHandMesh;
            _playerHand.ModelGameObject.SetActive(Enabled && !Invisibility);
        }
    }
}
