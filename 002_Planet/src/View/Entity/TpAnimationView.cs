/*
 * Drives the third-person player model. It turns gameplay requests such as walking, digging,
 * eating, attacking and aiming a ranged weapon into Animator parameters and hand-layer state
 * plays, and keeps the held tool or item mesh, armour models, head item, elytra, light tint and
 * particles in step with the model. SetPlayerBody must run before Init and before almost every
 * other member, because they use _playerBody without a null check. Init subscribes to the body's
 * animation events, and Release removes those subscriptions. The ranged-weapon cycle is:
 * PlayChargeRangeWeaponAnimation sets the player's RangeWeaponIsCharging flag, animation events
 * swap in the next bow or crossbow mesh, TryToLaunchArrow or the third crossbow event raises
 * RangeWeaponCharged with a strength, and StopRangeWeaponAnimation restores the resting mesh.
 */
using System.Collections.Generic;
using DG.Tweening;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    public class TpAnimationView : IAnimationView
    {
        /// <summary>
        /// Particle count passed to EatingEffect.Emit on every OnAnimationEat call.
        /// </summary>
        private const int EatingParticles = 10;
        /// <summary>
        /// Animator layer for the one-shot hand states. TryToLaunchArrow also reads it to get the
        /// bow's charge progress.
        /// </summary>
        private const int HandLayer = 1;
        private readonly IAtlasResources _atlasResources;
        /// <summary>
        /// Parameter and state hashes are computed once, so per-frame Animator calls skip the
        /// string lookup. Each string must match a parameter or state name in the Animator
        /// controller.
        /// </summary>
        private readonly int _aimingParam = Animator.StringToHash("IsAiming");
        private readonly int _attackAnimationStr = Animator.StringToHash("Attack");
        private readonly int _digAnimationStr = Animator.StringToHash("Dig");
        private readonly int _digLoopParam = Animator.StringToHash("IsDigging");
        private readonly int _eatAnimationStr = Animator.StringToHash("Eating");
        private readonly int _eatLoopParam = Animator.StringToHash("IsEating");
        private readonly IItemSet _itemSet;
        private readonly int _movementSpeedMultiplier = Animator.StringToHash("MovementSpeed");
        private readonly IPlayer _player;
        private readonly int _swordAttackAnimationStr = Animator.StringToHash("SwordAttack");
        private readonly IToolMeshFactory _toolMeshFactory;
        /// <summary>
        /// The running pitch tween, or null when none is active. OnComplete sets it back to null,
        /// which tells SetModelPitchAngle whether to start a new tween or retarget this one.
        /// </summary>
        private DG.Tweening.Tweener _bodyPitchTween;
        /// <summary>
        /// The value the pitch tween animates. UpdateBodyPitch pushes it to the body on each tween
        /// update.
        /// </summary>
        private float _currentBodyPitch;
        /// <summary>
        /// Assigned only by a successful Init. While it is null, ChangeLightLevel does nothing.
        /// </summary>
        private IEnvironmentController _environmentController;
        /// <summary>
        /// Set by the BowStepTwo event and cleared when a charge starts. When set, TryToLaunchArrow
        /// uses strength 1 instead of the animation's progress.
        /// </summary>
        private bool _isBowFullyCharged;
        private IPlayerBody _playerBody;
        /// <summary>
        /// Lets a bow charge launch only once. PlayChargeRangeWeaponAnimation clears it at the
        /// start of each charge.
        /// </summary>
        private bool _isArrowLaunched;

        /// <summary>
        /// The body is not passed in here, so SetPlayerBody has to be called before Init.
        /// </summary>
        public TpAnimationView(IAtlasResources atlasResources, IItemSet itemSet, IToolMeshFactory toolMeshFactory, IPlayer player)
        {
            PlayerMode = PlayerViewMode.ThirdPersonMode;
            _player = player;
            _atlasResources = atlasResources;
            _itemSet = itemSet;
            _toolMeshFactory = toolMeshFactory;
            ItemStack = ItemStack.Empty;
        }

        public bool Enabled
        {
            get { return _playerBody.Enabled; }
            // The setter goes through SetVisionMode. Showing the model therefore also reapplies
            // the held item, crossbow aim, head and elytra shaders, and the dig loop.
            set { SetVisionMode(value); }
        }

        /// <summary>
        /// Only UpdateSkin reads this, so a change has no effect until UpdateSkin is called.
        /// </summary>
        public bool Invisibility { get; set; }

        /// <summary>
        /// Starts as ItemStack.Empty and is replaced by SetItem. The ranged-weapon methods branch
        /// on its item id.
        /// </summary>
        public ItemStack ItemStack { get; private set; }
        public PlayerViewMode PlayerMode { get; protected set; }

        public Transform ToolEndPoint
        {
            get { return _playerBody.ToolEndPoint; }
        }

        public event System.Action AnimationHitTargetBlock;
        public event System.Action<float> RangeWeaponCharged;

        /// <summary>
        /// Play restarts the Attack state on the hand layer. Nothing happens while the Animator is
        /// not initialized.
        /// </summary>
        public void AttackAnimation()
        {
            if (!_playerBody.Animator.isInitialized) return;
            _playerBody.Animator.Play(_attackAnimationStr, HandLayer);
        }

        /// <summary>
        /// Building reuses the dig animation: once plays a single Dig, and false starts the
        /// IsDigging loop.
        /// </summary>
        public void BuildAnimation(bool once)
        {
            DigAnimation(once);
        }

        /// <summary>
        /// Each array index is passed as the slot. The private overload casts a slot to ArmorType,
        /// so the array order must follow the ArmorType values.
        /// </summary>
        public void ChangeArmor(ItemStack[] armors)
        {
            for (var i = 0; i < armors.Length; i++)
            {
                ChangeArmor(i, armors[i], true);
            }
        }

        /// <summary>
        /// Tints the body, tool, head item, elytra and every armour model with one colour. It
        /// returns before Init has stored an environment controller.
        /// </summary>
        public void ChangeLightLevel(Color lightColor)
        {
            if (_environmentController == null) return;

            _playerBody.BodyRenderer.material.color = lightColor;
            _playerBody.ToolRenderer.material.color = lightColor;

            // Renderer.material covers only the first material, so this loop reaches the rest of a
            // multi-material tool.
            foreach (var material in _playerBody.ToolRenderer.materials)
            {
                material.color = lightColor;
            }

            _playerBody.PumpkinHead.SetColor(lightColor);
            _playerBody.Elytra.SetColor(lightColor);

            foreach (var modelArray in _playerBody.ArmorModels)
            {
                foreach (var model in modelArray.Value)
                {
                    model.SetColor(lightColor);
                }
            }
        }

        /// <summary>
        /// With once set, the Dig state plays a single time. Otherwise IsDigging stays true until
        /// StopDigAnimation clears it.
        /// </summary>
        public void DigAnimation(bool once)
        {
            if (!_playerBody.Animator.isInitialized) return;

            if (once)
            {
                _playerBody.Animator.Play(_digAnimationStr, HandLayer);
                return;
            }

            _playerBody.Animator.SetBool(_digLoopParam, true);
        }

        /// <summary>
        /// Plays the Eating state right away and sets IsEating, so the eating animation continues
        /// until StopEatAnimation clears the flag. Particles come from the Eat animation event,
        /// handled in OnAnimationEat.
        /// </summary>
        public void EatAnimation()
        {
            if (!_playerBody.Animator.isInitialized) return;

            _playerBody.Animator.Play(_eatAnimationStr, HandLayer);
            _playerBody.Animator.SetBool(_eatLoopParam, true);
        }

        /// <summary>
        /// Hides status particles by shrinking the texture scale to zero rather than disabling the
        /// renderer. ShowParticles sets the scale back to one.
        /// </summary>
        public void HideParticles()
        {
            _playerBody.StatusRenderer.material.mainTextureScale = Vector2.zero;
        }

        /// <summary>
        /// Needs SetPlayerBody first. Without a body it logs and returns, which leaves
        /// _environmentController null. Each subscription below is matched in Release, and calling
        /// Init twice would subscribe each handler twice.
        /// </summary>
        public void Init(IEnvironmentController environmentController)
        {
            if (_playerBody == null)
            {
                SLogger.LogError("_playerBody is null!", false);
                return;
            }

            _environmentController = environmentController;

            _playerBody.BodyRenderer.material.shader = Shader.Find("Entity/Opaque");
            _playerBody.EatingRenderer.material.mainTexture = _atlasResources.BlockItemsMaterial.mainTexture;
            _playerBody.Obj.Transform.LocalPosition = Vector3.zero;

            _playerBody.AnimationEventHandler.HitTargetBlock += OnHitTargetBlock;
            _playerBody.AnimationEventHandler.Eat += OnAnimationEat;
            _playerBody.AnimationEventHandler.BowStepOne += OnAnimationBowStepOne;
            _playerBody.AnimationEventHandler.BowStepTwo += OnAnimationBowStepTwo;
            _playerBody.AnimationEventHandler.CrossbowStep1 += AnimationEventHandlerOnCrossbowStep1;
            _playerBody.AnimationEventHandler.CrossbowStep2 += AnimationEventHandlerOnCrossbowStep2;
            _playerBody.AnimationEventHandler.CrossbowStep3 += AnimationEventHandlerOnCrossbowStep3;

            // Replaces the material whose texture was set above. OnAnimationEat later sets the
            // offset and scale on this atlas material.
            _playerBody.EatingRenderer.material = _atlasResources.EatingParticlesAtlas.Material;

            // The model starts hidden until Enabled or SetVisionMode(true) shows it.
            SetVisionMode(false);

            _playerBody.PumpkinMaterial = _atlasResources.TransparentAtlas.Material;
            _playerBody.PumpkinHead.Shader = _playerBody.Helmet.Shader;
            _playerBody.Elytra.Shader = _playerBody.ChestPlate.Shader;

            // Adds two visibility flags. SetOptionsConditionForShadow controls EnableInOptions,
            // and UpdateSkin toggles NotInvisibilityEffect later.
            _playerBody.CurrentBlobShadowVisibilityConditions |= BlobShadowVisibilityConditions.InLookDistance;
            _playerBody.CurrentBlobShadowVisibilityConditions |= BlobShadowVisibilityConditions.NotInvisibilityEffect;
        }

        public void PlayBubblesParticle()
        {
            _playerBody.BubblesParticle.Play();
        }

        /// <summary>
        /// Returns at once if a charge is already running, so repeated calls do not restart the
        /// mesh sequence. The 261 branch starts the bow mesh sequence. The 471 branch starts the
        /// crossbow sequence and moves the tool to its aiming pose. Any other id only sets
        /// IsAiming.
        /// </summary>
        public void PlayChargeRangeWeaponAnimation()
        {
            if (_player.RangeWeaponIsCharging) return;

            _player.RangeWeaponIsCharging = true;

            _playerBody.Animator.SetBool(_aimingParam, true);

            _isBowFullyCharged = false;
            _isArrowLaunched = false;

            switch (ItemStack.Item.Id)
            {
                case 261: _playerBody.ToolFilter.mesh = _toolMeshFactory[ToolType.BowStepOne];
                    break;
                case 471:
                    _playerBody.ToolFilter.mesh = _toolMeshFactory[ToolType.CrossbowStep1];
                    
                    _playerBody.ToolGameObject.transform.localRotation = ItemCrossbow.AimingRotation;
                    _playerBody.ToolGameObject.transform.localPosition = ItemCrossbow.AimingOffsetPos;
                    break;
            }
        }

        /// <summary>
        /// Deactivates first, so the new start colour takes effect on a fresh activation. The main
        /// module is a struct wrapper whose setters write through to the particle system.
        /// </summary>
        public void PlayStatusEffectWithColor(Color color)
        {
            StopStatusEffect();
            var module = _playerBody.StatusEffect.main;
            module.startColor = color;
            _playerBody.StatusEffect.gameObject.SetActive(true);
        }

        public void RotateElytra(float angle)
        {
            _playerBody.RotateElytra(angle);
        }

        public void SetBurningParticle(bool isBurning)
        {
            _playerBody.BurningParticle.SetActive(isBurning);
        }

        /// <summary>
        /// Clears IsAiming whenever the held stack changes, so a previous crossbow's aim pose does
        /// not carry over. ShowTool sets it again for a crossbow stack that has an RGB value. An
        /// empty stack hides the tool object. ToolType.None builds an item mesh through ShowItem.
        /// </summary>
        public void SetItem(ItemStack itemStack, ToolType toolType)
        {
            ItemStack = itemStack;

            if (_playerBody.Animator.GetBool(_aimingParam))
            {
                _playerBody.Animator.SetBool(_aimingParam, false);
            }

            if (ItemStack.IsEmpty)
            {
                _playerBody.ToolGameObject.SetActive(false);
                return;
            }

            if (toolType != ToolType.None)
            {
                ShowTool(toolType);
            }
            else
            {
                ShowItem();
            }
        }

        /// <summary>
        /// Starts a 0.3 s linear tween from the current pitch, or retargets the running tween with
        /// ChangeEndValue so a stream of calls shares one tween. For example, a call with 30 starts
        /// a tween from 0. If a call with 10 arrives when the pitch is about 15, the tween now runs
        /// from about 15 toward 10.
        /// </summary>
        public void SetModelPitchAngle(float angle)
        {
            if (_bodyPitchTween == null)
            {
                _bodyPitchTween = DOTween.To(() => _currentBodyPitch, (x) => { _currentBodyPitch = x; }, angle, .3f)
                    .OnUpdate(UpdateBodyPitch)
                    .SetEase(Ease.Linear)
                    .OnComplete(()=>
                    {
                        _bodyPitchTween = null;
                    });
            }
            else
            {
                _bodyPitchTween.ChangeEndValue(angle, true);
            }
        }

        /// <summary>
        /// Sets or clears only the EnableInOptions bit and leaves the other shadow conditions
        /// untouched.
        /// </summary>
        public void SetOptionsConditionForShadow(bool state)
        {
            if (state)
            {
                _playerBody.CurrentBlobShadowVisibilityConditions |= BlobShadowVisibilityConditions.EnableInOptions;
            }
            else
            {
                _playerBody.CurrentBlobShadowVisibilityConditions &= ~BlobShadowVisibilityConditions.EnableInOptions;
            }
        }

        /// <summary>
        /// Must come before Init and before any member that touches the body.
        /// </summary>
        public void SetPlayerBody(IPlayerBody playerBody)
        {
            _playerBody = playerBody;
        }

        /// <summary>
        /// A hidden model returns right after being deactivated. When shown, Animator bools may not
        /// have survived the deactivation, so crossbow aim and the dig loop are set again. Head
        /// item and elytra take the body's current colour, which is the last light tint.
        /// </summary>
        public void SetVisionMode(bool isVisible)
        {
            _playerBody.PlayerModel.SetActive(isVisible);

            if (!isVisible) return;

            // Ids that are not keys in ToolCollection.Types are rebuilt as item meshes. Tools keep
            // the mesh ShowTool gave them.
            if (!ItemStack.IsEmpty && !ToolCollection.Types.ContainsKey(ItemStack.Item.Id))
            {
                ShowItem();
            }
            else if (!ItemStack.IsEmpty && ItemStack.Item.Id == 471)
            {
                if (ItemStack.RGB.HasValue)
                {
                    _playerBody.Animator.SetBool(_aimingParam, true);
                }
            }


            _playerBody.PumpkinMaterial = _atlasResources.TransparentAtlas.Material;
            _playerBody.PumpkinHead.Shader = _playerBody.Helmet.Shader;
            _playerBody.PumpkinHead.SetColor(_playerBody.BodyRenderer.material.color);

            _playerBody.Elytra.Shader = _playerBody.ChestPlate.Shader;
            _playerBody.Elytra.SetColor(_playerBody.BodyRenderer.material.color);

            if (_player.IsDigging) DigAnimation(false);
        }

        public void ShowParticles()
        {
            _playerBody.StatusRenderer.material.mainTextureScale = Vector2.one;
        }

        public void StopBubblesParticle()
        {
            _playerBody.BubblesParticle.Stop();
        }

        public void StopBuildAnimation()
        {
            StopDigAnimation();
        }

        public void StopDigAnimation()
        {
            if (!_playerBody.Animator.isInitialized) return;

            _playerBody.Animator.SetBool(_digLoopParam, false);
        }

        public void StopEatAnimation()
        {
            if (!_playerBody.Animator.isInitialized) return;

            _playerBody.Animator.SetBool(_eatLoopParam, false);
        }

        /// <summary>
        /// Does nothing unless a charge is running. The 261 branch goes back to the plain Bow mesh.
        /// For 471, a stack with an RGB value keeps the ChargedCrossbow mesh and aiming pose;
        /// otherwise the plain crossbow mesh and default pose return.
        /// </summary>
        public void StopRangeWeaponAnimation()
        {
            if (!_player.RangeWeaponIsCharging) return;

            _playerBody.Animator.SetBool(_aimingParam, false);

            _player.RangeWeaponIsCharging = false;

            switch (ItemStack.Item.Id)
            {
                case 261: _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.Bow];
                    break;
                case 471:
                    if (ItemStack.RGB.HasValue)
                    {
                        _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.ChargedCrossbow];
                        
                        _playerBody.Animator.SetBool(_aimingParam, true);

                        _playerBody.ToolGameObject.transform.localRotation = ItemCrossbow.AimingRotation;
                        _playerBody.ToolGameObject.transform.localPosition = ItemCrossbow.AimingOffsetPos;
                    }
                    else
                    {
                        _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.Crossbow];
                        
                        _playerBody.ToolGameObject.transform.localRotation = ItemCrossbow.DefaultRotation;
                        _playerBody.ToolGameObject.transform.localPosition = ItemCrossbow.DefaultOffsetPos;
                    }
                    break;
            }
        }

        public void StopStatusEffect()
        {
            _playerBody.StatusEffect.gameObject.SetActive(false);
        }

        public void SwordAttackAnimation()
        {
            if (!_playerBody.Animator.isInitialized) return;
            _playerBody.Animator.Play(_swordAttackAnimationStr, HandLayer);
        }

        /// <summary>
        /// For 261, strength is 1 after BowStepTwo has fired, otherwise the hand state's
        /// normalizedTime. For example, releasing 40% into the draw gives 0.4. Only the first call
        /// in a charge raises the event, and the animation keeps running until
        /// StopRangeWeaponAnimation. For 471 this only stops the charge, because the crossbow
        /// raises its event on step 3.
        /// </summary>
        public void TryToLaunchArrow()
        {
            switch (ItemStack.Item.Id)
            {
                case 261:
                    if (_isArrowLaunched) break;
                    
                    var strength = _isBowFullyCharged ? 1f : _playerBody.Animator.GetCurrentAnimatorStateInfo(HandLayer).normalizedTime;
                    OnRangeWeaponCharged(strength);
                    
                    _isArrowLaunched = true;
                    break;
                case 471:
                    StopRangeWeaponAnimation();
                    break;
            }
        }

        /// <summary>
        /// Hides the body renderer while Invisibility is set and clears the shadow flag so the blob
        /// shadow hides with it. Armour and tool renderers are not changed here.
        /// </summary>
        public void UpdateSkin()
        {
            _playerBody.BodyRenderer.enabled = !Invisibility;
            
            if (!Invisibility)
            {
                _playerBody.CurrentBlobShadowVisibilityConditions |= BlobShadowVisibilityConditions.NotInvisibilityEffect;
            }
            else
            {
                _playerBody.CurrentBlobShadowVisibilityConditions &= ~BlobShadowVisibilityConditions.NotInvisibilityEffect;
            }
        }

        /// <summary>
        /// Keeps the current magnitude and sets only the sign. For example, 0.5 while moving
        /// backward becomes -0.5. Zero stays zero, so this has to follow WalkAnimation, which
        /// always writes a non-negative value.
        /// </summary>
        public void UpdateWalkAnimDirection(bool isMoveBackward = false)
        {
            if (!_playerBody.Animator.isInitialized) return;

            var animationSpeedMultiplier = MathU.Abs(_playerBody.Animator.GetFloat(_movementSpeedMultiplier)) *
                                            (isMoveBackward ? -1 : 1);

            _playerBody.Animator.SetFloat(_movementSpeedMultiplier, animationSpeedMultiplier);
        }

        /// <summary>
        /// Writes 0 when idle, 0.5 when sneaking and 1 when walking. This resets any backward sign
        /// that UpdateWalkAnimDirection applied.
        /// </summary>
        public void WalkAnimation(bool state, bool isSneaking = false)
        {
            if (!_playerBody.Animator.isInitialized) return;

            var moveSpeed = 0.0f;

            if (state) moveSpeed = isSneaking ? 0.5f : 1;

            _playerBody.Animator.SetFloat(_movementSpeedMultiplier, moveSpeed);
        }

        /// <summary>
        /// Kills the pitch tween, drops every outside subscriber of both events, and unsubscribes
        /// from the body's animation events. The body must still be set. It returns null, which
        /// hands back no further releasables.
        /// </summary>
        public IList<IReleasable> Release()
        {
            if(_bodyPitchTween != null)
                DOTween.Kill(_bodyPitchTween);

            AnimationHitTargetBlock = null;
            RangeWeaponCharged = null;
            _playerBody.AnimationEventHandler.HitTargetBlock -= OnHitTargetBlock;
            _playerBody.AnimationEventHandler.Eat -= OnAnimationEat;
            _playerBody.AnimationEventHandler.BowStepOne -= OnAnimationBowStepOne;
            _playerBody.AnimationEventHandler.BowStepTwo -= OnAnimationBowStepTwo;
            _playerBody.AnimationEventHandler.CrossbowStep1 -= AnimationEventHandlerOnCrossbowStep1;
            _playerBody.AnimationEventHandler.CrossbowStep2 -= AnimationEventHandlerOnCrossbowStep2;
            _playerBody.AnimationEventHandler.CrossbowStep3 -= AnimationEventHandlerOnCrossbowStep3;

            return null;
        }

        /// <summary>
        /// The crossbow events advance the mesh from step 2 to step 3 only while
        /// NeedUpdateCrossbowMesh holds.
        /// </summary>
        private void AnimationEventHandlerOnCrossbowStep1()
        {
            if (NeedUpdateCrossbowMesh)
            {
                _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.CrossbowStep2];
            }
        }

        private void AnimationEventHandlerOnCrossbowStep2()
        {
            if (NeedUpdateCrossbowMesh)
            {
                _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.CrossbowStep3];
            }
        }

        private void AnimationEventHandlerOnCrossbowStep3()
        {
            // The crossbow always reports full strength, whatever the animation's progress.
            if (!NeedUpdateCrossbowMesh) return;
            
            OnRangeWeaponCharged(1f);
        }

        /// <summary>
        /// Bow events are ignored unless a charge is running with item 261. Step two also marks the
        /// bow as fully charged.
        /// </summary>
        private void OnAnimationBowStepOne()
        {
            if (!_player.RangeWeaponIsCharging || ItemStack.Item.Id != 261) return;
            _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.BowStepTwo];
        }

        private void OnAnimationBowStepTwo()
        {
            if (!_player.RangeWeaponIsCharging || ItemStack.Item.Id != 261) return;
            _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolType.BowStepThree];
            _isBowFullyCharged = true;
        }

        /// <summary>
        /// Forwards the body's hit event to this view's own subscribers.
        /// </summary>
        private void OnHitTargetBlock()
        {
            if (AnimationHitTargetBlock != null)
                AnimationHitTargetBlock();
        }
        
        /// <summary>
        /// Runs from the Eat animation event and only for food. The particle texture window is the
        /// item face moved in by 0.01 and shrunk by 0.03, so particles sample inside the face's
        /// atlas cell. For example, xMin 0.25 and width 0.0625 give an offset of 0.26 and a scale
        /// of 0.0325. The particle colour comes from block light at the bottom centre of the
        /// player's bounding box.
        /// </summary>
        public void OnAnimationEat()
        {
            if (!ItemStack.Item.IsFood) return;

            var uv = ItemStack.Item.GetFace(ItemStack.ItemDamage);
            var blockLight = _environmentController.GetBlockLight(Vector3i.Unity2MapPosition(new Vector3(
                _player.BoundingBox.center.x,
                _player.BoundingBox.min.y,
                _player.BoundingBox.center.z)));

            // main is a struct wrapper, and setting startColor on it writes through to the
            // particle system.
            var main = _playerBody.EatingEffect.main;

            _playerBody.EatingRenderer.material.mainTextureOffset = new Vector2(uv.xMin + 0.01f, uv.yMin + 0.01f);
            _playerBody.EatingRenderer.material.mainTextureScale = new Vector2(uv.width - 0.03f, uv.height - 0.03f);

            main.startColor = (Color) blockLight;
            _playerBody.EatingEffect.Emit(EatingParticles);
        }

        /// <summary>
        /// Callers check IsEmpty before calling this. Flat items are turned, nudged forward and
        /// scaled to 0.4, while other items use a slight turn at 0.2 scale. BuildMesh receives the
        /// tool renderer along with damage and RGB.
        /// </summary>
        protected void ShowItem()
        {
            var item = ItemStack.Item;

            if (ItemStack.IsEmpty)
                throw new System.Exception("[TPAnimation.ShowItem]Item with id: " + ItemStack.Item.BlockId +
                                           " not found in ItemSet!!!");

            var mesh = item.BuildMesh(ItemStack.ItemDamage, ItemStack.RGB, _playerBody.ToolRenderer);

            _playerBody.ToolFilter.sharedMesh = mesh;
            _playerBody.ToolGameObject.SetActive(true);
            _playerBody.ToolGameObject.transform.localRotation = item.InventoryBlockType == InventoryBlockType.Flat
                ? Quaternion.Euler(0f, -90f, -45f)
                : Quaternion.Euler(0f, -15f, 0f);
            _playerBody.ToolGameObject.transform.localPosition = item.InventoryBlockType == InventoryBlockType.Flat
                ? new Vector3(0f, 0f, 0.1f)
                : Vector3.zero;
            _playerBody.ToolGameObject.transform.localScale = item.InventoryBlockType == InventoryBlockType.Flat
                ? Vector3.one*0.4f
                : Vector3.one*0.2f;
        }

        /// <summary>
        /// Requires the item set to hold an ItemTool for the id and throws otherwise. A crossbow
        /// stack with an RGB value is always shown as ChargedCrossbow in the aiming pose. Scale is
        /// reset to one because ShowItem may have shrunk the object.
        /// </summary>
        protected void ShowTool(ToolType toolType)
        {
            var itemTool = _itemSet[ItemStack.Item.Id] as ItemTool;

            if (itemTool == null)
                throw new System.Exception("[TPAnimation.ShowTool]Item with id: " + ItemStack.Item.Id +
                                           " not found in ItemSet!!!");

            _playerBody.ToolGameObject.SetActive(true);

            if (ItemStack.Item.Id == 471)
            {
                if (ItemStack.RGB.HasValue)
                {
                    toolType = ToolType.ChargedCrossbow;
                    
                    _playerBody.Animator.SetBool(_aimingParam, true);
                    
                    _playerBody.ToolGameObject.transform.localRotation = ItemCrossbow.AimingRotation;
                    _playerBody.ToolGameObject.transform.localPosition = ItemCrossbow.AimingOffsetPos;
                }
                else
                {
                    _playerBody.ToolGameObject.transform.localRotation = ItemCrossbow.DefaultRotation;
                    _playerBody.ToolGameObject.transform.localPosition = ItemCrossbow.DefaultOffsetPos;
                }
            }
            else
            {
                _playerBody.ToolGameObject.transform.localRotation = Quaternion.identity;
                _playerBody.ToolGameObject.transform.localPosition = Vector3.zero;
            }
            
            _playerBody.ToolGameObject.transform.localScale = Vector3.one;
            _playerBody.ToolFilter.mesh = _toolMeshFactory[toolType];

            // Trims a multi-material renderer to one slot, which the next assignment fills with
            // the tool and armour atlas material.
            if (_playerBody.ToolRenderer.materials.Length > 1)
                _playerBody.ToolRenderer.materials = new Material[1];

            // The atlas rect chooses the tool's cell in the shared tool and armour texture through
            // offset and scale.
            var uv = _atlasResources.GetToolArmorTextureRect(itemTool.TextureName);

            _playerBody.ToolRenderer.material = _atlasResources.ToolArmorAtlas.Material;
            _playerBody.ToolRenderer.material.mainTextureOffset = new Vector2(uv.xMin, uv.yMin);
            _playerBody.ToolRenderer.material.mainTextureScale = new Vector2(uv.width, uv.height);
        }

        /// <summary>
        /// Armour colour is white when RGB is null or 0, otherwise it is extracted from RGB. For
        /// ItemArmor, the type and texture cell come from the item and its material, and the head
        /// item or elytra is cleared for the matching slot.
        /// </summary>
        private void ChangeArmor(int slot, ItemStack armor, bool renderersEnabled)
        {
            var uv = Rect.zero;
            var needRender = renderersEnabled;
            var armorColor = armor.RGB == null || armor.RGB == 0 ? (Color32) Color.white : BlockColors.ExtractColor(armor.RGB.GetValueOrDefault());

            var armorItem = _itemSet[armor.Item.Id] as ItemArmor;
            var type = ArmorType.Boots;

            // Items that aren't ItemArmor take their armour type from the slot index. This assumes
            // slot order matches the ArmorType values. These items hide the armour models and
            // instead drive the head item (ids 86, 397) or the elytra (id 443). The head item is
            // cleared only when this branch handles the slot whose type is Helmet, and the elytra
            // is cleared only for the ChestPlate slot.
            if (armorItem == null || armorItem.Id == 0)
            {
                type = (ArmorType) slot;

                if (armor.Item.Id == 86 || armor.Item.Id == 397)
                {
                    EquipHeadItem(needRender, armor);
                }
                else if (type == ArmorType.Helmet)
                {
                    EquipHeadItem(false);
                }

                if (armor.Item.Id == 443)
                {
                    _playerBody.EquipElytra(true);
                }
                else if (type == ArmorType.ChestPlate)
                {
                    _playerBody.EquipElytra(false);
                }

                needRender = false;
            }
            else
            {
                type = armorItem.Type;
                uv = _atlasResources.GetToolArmorTextureRect(armorItem.Material.Type.FastToString());

                if (type == ArmorType.Helmet)
                    EquipHeadItem(false);

                if (type == ArmorType.ChestPlate)
                    _playerBody.EquipElytra(false);
            }

            // The resolved type's models are updated even when needRender is false. They are
            // hidden but still get the uv and colour, which stays Rect.zero on the non-armour
            // path.
            var models = _playerBody.ArmorModels[type];

            for (var i = 0; i < models.Length; ++i)
            {
                models[i].Obj.SetActive(needRender);
                models[i].SetMaterial(uv);
                models[i].CurrentColor = armorColor;
                models[i].SetColor(armorColor);
            }
        }

        /// <summary>
        /// false clears the head item. true with a null stack changes nothing. Otherwise the mesh
        /// is built from the item-set entry with no renderer.
        /// </summary>
        private void EquipHeadItem(bool needEquip, ItemStack armor = null)
        {
            if (!needEquip)
            {
                _playerBody.EquipHeadItem(null);
                return;
            }

            if (armor == null)
                return;

            var item = _itemSet[armor.Item.Id];
            var headItemPlayerMesh = item.BuildMesh(armor.ItemDamage, armor.RGB, null);

            _playerBody.EquipHeadItem(headItemPlayerMesh);
        }

        /// <summary>
        /// Null-conditional invoke, so raising the event with no subscribers is harmless.
        /// </summary>
        private void OnRangeWeaponCharged(float strength)
        {
            RangeWeaponCharged?.Invoke(strength);
        }

        /// <summary>
        /// Runs on every tween update to apply the interpolated pitch.
        /// </summary>
        private void UpdateBodyPitch()
        {
            _playerBody.SetBodyPitch(_currentBodyPitch);
        }
        
        /// <summary>
        /// True only for item 471 with no RGB value while a charge runs, so the crossbow step
        /// events leave a charged crossbow and other items alone.
        /// </summary>
        private bool NeedUpdateCrossbowMesh => ItemStack.Item.Id == 471 && !ItemStack.RGB.HasValue && _player.RangeWeaponIsCharging;
    }
}
