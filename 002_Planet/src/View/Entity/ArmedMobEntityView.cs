/*
 * Renders the hand-held item of an armed mob and drives its attack and bow-aiming visuals. Slot 0
 * of each inventory update sets the held item id and metadata. ShowWeapon then either takes a mesh
 * from the tool mesh factory and textures it from the tool-armor atlas, for ids listed in
 * ToolCollection.Types, or builds the item's own mesh. Server animation updates turn the
 * animator's IsAiming flag on and off, and the per-frame update swaps the bow mesh through stages
 * as the aiming clip progresses. Subclasses supply the tool filter, renderer and object, and opt
 * into aiming through IsAbleToShoot.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using static Planet.Model.Map.Item.Data.ArmorMaterial;
using Planet.Model.Options;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Item = Planet.Model.Map.Item.Item;

namespace Planet.View.Entity
{
  public abstract class ArmedMobEntityView : MobEntityView, IArmedMobEntityView
  {
    #region Static

    private const string AimingAnimName = "Shoot";
    private const string SecondAnimLayerName = "Attack";

    /// <summary>
    /// Hashed once per instance so animator calls use integer ids instead of string names.
    /// </summary>
    private readonly int _isAiming = Animator.StringToHash("IsAiming");
    private readonly int _swordAttackAnim = Animator.StringToHash("SwordAttack");

    #endregion

    #region Specified injections

    [Specify("Model/mob")]
    private VisibilityChecker _visibilityChecker;

    [Specify("Model")]
    private AnimationEventHandler _animationEventHandler;

    [Specify("Model")]
    private Animator _animator;

    [Specify("Model")]
    private GameObject _modelContainerGO;

    [Specify("Model/mob")]
    private GameObject _mobGO;

    [Specify("Model/mob")]
    private SkinnedMeshRenderer _modelRenderer;

    [Specify]
    private Transform _modelTransform;

    [Specify("SFX/ExplosionParticle")]
    private ParticleSystem _explosionParticle;

    [Specify("SFX/FireParticle")]
    private GameObject _burningParticle;

    [Specify("SFX/BlobShadowProjector")]
    private GameObject _blobShadowProjector;

    [Specify("SFX/BlobShadowProjector")]
    private Projector _shadowProjector;

    [Specify("SFX/StatusEffect")]
    private ParticleSystem _statusEffect;

    #endregion

    #region Private fields

    /// <summary>
    /// Created on the first read of AudioSource and cached here.
    /// </summary>
    private AudioSource _audioSource;

    /// <summary>
    /// Bow mesh stage currently shown; it is kept between frames so the update only moves it
    /// forward from where aiming started.
    /// </summary>
    private ToolType _currentBowType;

    /// <summary>
    /// Type id of the item in inventory slot 0; 0 or less means an empty hand.
    /// </summary>
    private int _currentItemId;

    /// <summary>
    /// Metadata of the held item, narrowed to short and passed to item.BuildMesh for items without
    /// a shared tool mesh.
    /// </summary>
    private short _currentItemMetaData;

    private Shader _invisibilityShader;

    #endregion

    #region Readonly fields

    private readonly IToolMeshFactory _toolMeshFactory;

    protected readonly IAudio Audio;

    protected readonly IItemSet ItemSet;

    protected readonly IOptions Options;

    #endregion

    #region Constructor

    protected ArmedMobEntityView(
      TestableGameObject obj, IMobEntity modelEntity, IEntityMovementInterpolator movementInterpolator,
      IUnityEventService eventService, IItemSet itemSet, IAtlasResources atlasResources,
      IToolMeshFactory toolMeshFactory, IAudio audio, IOptions options)
      : base(obj, modelEntity, eventService, atlasResources, movementInterpolator)
    {
      Audio = audio;
      Options = options;
      ItemSet = itemSet;
      _toolMeshFactory = toolMeshFactory;
    }

    #endregion

    #region Properties

    public override SkinnedMeshRenderer ModelRenderer { get { return _modelRenderer; } }

    protected override AnimationEventHandler AnimationEventHandler
    {
      get { return _animationEventHandler; }
    }

    protected override Animator Animator { get { return _animator; } }

    protected virtual AudioSource AudioSource
    {
      // Adds an AudioSource to the root game object on first access and caches it, so every later
      // sound uses the same component.
      get { return _audioSource ?? (_audioSource = Obj.Transform.Transform.gameObject.AddComponent<AudioSource>()); }
    }

    protected override GameObject BlobShadowProjector
    {
      get { return _blobShadowProjector; }
    }

    protected override GameObject BurningParticle { get { return _burningParticle; } }

    protected override ParticleSystem ExplosionParticle
    {
      get { return _explosionParticle; }
    }

    protected virtual Vector3 GetWeaponScaleCorrection
    {
      get { return Vector3.one; }
    }

    protected bool HasItemInHand { get { return _currentItemId > 0; } }

    protected virtual Shader InvisibilityShader
    {
      get { return _invisibilityShader ?? (_invisibilityShader = Shader.Find("Entity/Invisibility")); }
    }

    /// <summary>
    /// False by default, which turns off both the server-driven aiming switch and the per-frame bow
    /// mesh staging.
    /// </summary>
    protected virtual bool IsAbleToShoot { get { return false; } }

    /// <summary>
    /// Only item id 261 passes; the attack, aiming and staging paths below each check this before
    /// touching bow state.
    /// </summary>
    protected bool IsBowInHand { get { return _currentItemId == 261; } }

    protected override GameObject ModelContainerGO
    {
      get { return _modelContainerGO; }
    }

    protected override Transform ModelTransform { get { return _modelTransform; } }

    protected override Projector ShadowProjector { get { return _shadowProjector; } }

    protected abstract MeshFilter ToolFilter { get; }

    protected abstract GameObject ToolGameObject { get; }

    protected abstract MeshRenderer ToolRenderer { get; }

    protected override ParticleSystem StatusEffect { get { return _statusEffect; } }

    protected override VisibilityChecker VisibilityChecker { get { return _visibilityChecker; } }

    public override bool Enabled
    {
      get { return base.Enabled; }
      set
      {
        // The base state is set first, then the equipment is shown or hidden to match it.
        base.Enabled = value;
        if (value)
          EnableEquipment();
        else
          DisableEquipment();
      }
    }

    #endregion

    #region Mob methods

    public override void SetColor(Color color)
    {
      base.SetColor(color);
      // Re-tints the held item after the base has stored the new color.
      InitItemLight();
    }

    public override void UpdateEntityInfo(pMapEntity mapEntity)
    {
      base.UpdateEntityInfo(mapEntity);

      // Mobs that can't shoot skip this; only IDLE1 and ATTACK change aiming, and other animation
      // values leave it as it is.
      if (!IsAbleToShoot) return;

      switch (mapEntity.mob_animation)
      {
        case pMobAnimation.IDLE1:
          StopAimingAnimation();
          break;
        case pMobAnimation.ATTACK:
          StartAimingAnimation();
          break;
      }
    }

    #endregion

    #region Methods

    public override void AttackAnimation()
    {
      // Skipped while the animator is inactive or disabled; the choice goes bow first, then any
      // held item, then the bare Attack state.
      if (!Animator.isActiveAndEnabled) return;

      if (IsBowInHand)
        Animator.Play(AimingAnimName);
      else if (HasItemInHand)
        Animator.Play(_swordAttackAnim);
      else
        Animator.Play(Attack);
    }

    public virtual void StopAimingAnimation()
    {
      // Acts only while aiming is on, so repeated IDLE1 updates don't replay the shot sound; the
      // plain bow mesh is restored before the flag is cleared.
      if (!IsBowInHand || !Animator.isInitialized || !Animator.GetBool(_isAiming)) return;

      _currentBowType = ToolType.Bow;
      ToolFilter.mesh = _toolMeshFactory[_currentBowType];
      Animator.SetBool(_isAiming, false);
      AudioSource.PlayOneShot(Audio.BowShot, Options.SoundVolume);
    }

    protected virtual void DisableEquipment(bool weapon = true, bool armor = true)
    {
      // Only the tool object is handled here; the armor flag is passed along for overrides.
      if (weapon) ToolGameObject.SetActive(false);
    }

    protected virtual void EnableEquipment()
    {
      ShowWeapon();
    }

    protected override void EnableRenderer(bool state)
    {
      // Hiding swaps both stored shaders and the live material to the invisibility shader; showing
      // leaves the shaders and material as they are and only turns the shadow back on.
      OutlineShader = state ? OutlineShader : InvisibilityShader;
      DefaultShader = state ? DefaultShader : InvisibilityShader;
      if (!state) ModelRenderer.material.shader = InvisibilityShader;
      ShadowProjector.enabled = state;
    }

    protected virtual void InitItemLight()
    {
      // Every tool material gets the mob color; with an empty hand nothing is touched.
      if (HasItemInHand)
        foreach (var material in ToolRenderer.materials)
          material.color = Color;
    }

    protected virtual void StartAimingAnimation()
    {
      // Counterpart of StopAimingAnimation: it acts only when not yet aiming, plays the pull
      // sound, sets the flag and shows the first bow stage.
      if (!IsBowInHand || !Animator.isInitialized || Animator.GetBool(_isAiming)) return;

      AudioSource.PlayOneShot(Audio.PullingBow, Options.SoundVolume);
      Animator.SetBool(_isAiming, true);

      _currentBowType = ToolType.BowStepOne;
      ToolFilter.mesh = _toolMeshFactory[_currentBowType];
    }

    protected override void UnityEventServiceOnUpdate()
    {
      // Staging runs only while the mob is alive, enabled, able to shoot and holding the bow; the
      // base update runs afterwards in every case.
      if (IsBowInHand && IsAbleToShoot && Enabled && !Mob.Dead)
      {
        if (Animator.isInitialized && Animator.GetBool(_isAiming))
        {
          int secondAnimLayerIndex = Animator.GetLayerIndex(SecondAnimLayerName);
          AnimatorStateInfo attackLayerState = Animator.GetCurrentAnimatorStateInfo(secondAnimLayerIndex);
          // The stage follows the Attack layer only while that layer is in the Shoot clip.
          if (attackLayerState.IsName(AimingAnimName))
          {
            float attackAnimTimeFactor = attackLayerState.normalizedTime;
            // For example, normalizedTime 0.2 gives BowStepTwo and 0.35 gives BowStepThree; below
            // 0.15 the stage set by StartAimingAnimation stays.
            if (attackAnimTimeFactor >= 0.3f) _currentBowType = ToolType.BowStepThree;
            else if (attackAnimTimeFactor >= 0.15f) _currentBowType = ToolType.BowStepTwo;

            // The mesh is assigned on every such frame, even when the stage has not changed.
            ToolFilter.mesh = _toolMeshFactory[_currentBowType];
          }
        }
      }

      base.UnityEventServiceOnUpdate();
    }

    protected override void UpdateInventory(List<pItemStack> items)
    {
      // Slot 0 holds the hand item; an empty list, a null item or type 0 all count as an empty
      // hand.
      if (items.Count == 0 || items[0].item == null || items[0].item.type == 0)
      {
        _currentItemId = 0;
        _currentItemMetaData = 0;
        // should't disable armor here, confuses when opening and maximizing client
        DisableEquipment(armor: false);
      }
      else
      {
        _currentItemId = items[0].item.type;
        _currentItemMetaData = (short)items[0].item.metadata;
      }

      // Equipment is rebuilt only while the view is visible; otherwise the Enabled setter rebuilds
      // it when the view is enabled.
      if (Enabled) EnableEquipment();
    }

    #endregion

    #region Private methods

    private void ShowWeapon()
    {
      // should't disable armor here, confuses when opening and maximizing client
      DisableEquipment(armor: false);

      // The old tool is hidden first, so an empty hand ends with no visible tool.
      if (_currentItemId <= 0) return;

      Item item = ItemSet[_currentItemId];
      // An id that ItemSet doesn't know is logged and leaves the tool hidden.
      if (item == null)
      {
        SLogger.LogError(SLogger.LogComponents.Blocks,
          $"[ArmedMobEntityView.ShowWeapon]Item with id: {_currentItemId} not found in ItemSet!!!");
        return;
      }

      ToolGameObject.SetActive(true);

      // Ids in ToolCollection.Types share a factory mesh textured from the tool-armor atlas, with
      // zero rotation and position and the subclass scale correction.
      if (ToolCollection.Types.ContainsKey(_currentItemId))
      {
        Rect textureRect = AtlasResources.GetToolArmorTextureRect(item.TextureName);
        ToolFilter.mesh = _toolMeshFactory[ToolCollection.Types[_currentItemId]];
        ToolRenderer.material = AtlasResources.ToolArmorAtlas.Material;
        // The atlas rect's minimum corner and size become the texture offset and scale, which maps
        // the mesh UVs onto this item's region of the atlas.
        ToolRenderer.material.mainTextureOffset = new Vector2(textureRect.xMin, textureRect.yMin);
        ToolRenderer.material.mainTextureScale = new Vector2(textureRect.width, textureRect.height);
        ToolGameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        ToolGameObject.transform.localPosition = Vector3.zero;
        ToolGameObject.transform.localScale = GetWeaponScaleCorrection;
      }
      else
      {
        // Other items build their own mesh into ToolRenderer. Flat items are rotated (0,-90,-45),
        // moved along local z by VelocityThreshold and scaled 0.4; all other items are rotated
        // (0,-15,0), left at the origin and scaled 0.2.
        Mesh mesh = item.BuildMesh(_currentItemMetaData, renderer: ToolRenderer);
        ToolFilter.mesh = mesh;
        ToolGameObject.transform.localRotation = item.InventoryBlockType == InventoryBlockType.Flat
          ? Quaternion.Euler(0, -90, -45)
          : Quaternion.Euler(0, -15, 0);
        ToolGameObject.transform.localPosition = item.InventoryBlockType == InventoryBlockType.Flat
          ? new Vector3(0, 0, VelocityThreshold)
          : Vector3.zero;
        ToolGameObject.transform.localScale = item.InventoryBlockType == InventoryBlockType.Flat
          ? Vector3.one * 0.4f
          : Vector3.one * 0.2f;
      }

      // The tint comes last because the material may have just been replaced.
      InitItemLight();
    }

    #endregion
  }
}
