using System.Collections.Generic;
using DG.Tweening;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity
{
  /// <summary>
  /// Base view of every mob: skin, tint, highlight, walk, eat, attack and death animations, burning
  /// and status effect particles. The model hierarchy comes from the subclasses.
  /// </summary>
  public abstract class MobEntityView : MapEntityView, IMobEntityView
  {
    #region Static

    private const float DamageColorDuration = 0.25f;

    protected const string OutlineWidth = "_OutlineWidth";

    #endregion

    #region Readonly fields

    protected new readonly int Attack = Animator.StringToHash("Attack");
    private readonly int _die = Animator.StringToHash("Die");
    private readonly int _eat = Animator.StringToHash("Eat");
    private readonly int _movementSpeed = Animator.StringToHash("MovementSpeed");
    private readonly int _movementType = Animator.StringToHash("MovementType");

    #endregion

    #region Private fields

    private Tween _damageTween;

    private bool _isRunning;

    #endregion

    #region Constructor

    protected MobEntityView(TestableGameObject obj, IMobEntity modelEntity, IUnityEventService eventService,
      IAtlasResources atlasResources, IEntityMovementInterpolator movementInterpolator)
      : base(obj, modelEntity, eventService, movementInterpolator)
    {
      Mob = modelEntity;
      AtlasResources = atlasResources;
      Color = Color.white;
      // The fired event ends the death clip; subclasses may add it to their own clips.
      DieAnimationEvent = new AnimationEvent { functionName = "OnDied" };
      DefaultShader = ModelRenderer.material.shader;
      OutlineShader = Shader.Find("Entity/Outline");

      VisibilityChecker.Visible += VisibilityCheckerOnVisible;
      VisibilityChecker.Invisible += VisibilityCheckerOnInvisible;
      AnimationEventHandler.Died += AnimationEventHandlerOnDied;
    }

    #endregion

    #region Properties

    public IMobEntity Mob { get; private set; }

    public abstract SkinnedMeshRenderer ModelRenderer { get; }

    public Vector3 ModelScale
    {
      get { return ModelContainerGO.transform.localScale; }
      set { ModelContainerGO.transform.localScale = value; }
    }

    /// <summary>
    /// A dead mob stays until its death animation and the closing puff have played out.
    /// </summary>
    public override int DelayTimeBeforeRemoval
    {
      get { return Mob.Dead ? (int) ((DeathAnimLength + ExplosionParticle.main.duration) * 1000) : 0; }
    }

    protected abstract AnimationEventHandler AnimationEventHandler { get; }

    protected abstract Animator Animator { get; }

    protected IAtlasResources AtlasResources { get; private set; }

    protected abstract GameObject BurningParticle { get; }

    /// <summary>
    /// Current tint from the block light, kept so equipment and extra parts can follow it.
    /// </summary>
    protected Color Color { get; private set; }

    protected MobMovementType CurrentMovementType { get; set; }

    protected virtual float DeathAnimLength
    {
      get { return 1f; }
    }

    protected Shader DefaultShader { get; set; }

    protected AnimationEvent DieAnimationEvent { get; private set; }

    protected abstract ParticleSystem ExplosionParticle { get; }

    /// <summary>
    /// Highest skin index in the mob's skin set; the index sent by the server is clamped to it.
    /// </summary>
    protected virtual int MaxSkinIndex
    {
      get { return 0; }
    }

    protected abstract GameObject ModelContainerGO { get; }

    protected abstract Transform ModelTransform { get; }

    protected Shader OutlineShader { get; set; }

    protected abstract Projector ShadowProjector { get; }

    protected abstract ParticleSystem StatusEffect { get; }

    /// <summary>
    /// Name of the mob's skin set; null keeps the texture the prefab comes with.
    /// </summary>
    protected virtual string TextureName
    {
      get { return null; }
    }

    protected abstract VisibilityChecker VisibilityChecker { get; }

    #endregion

    #region Mob methods

    public override void Initialize(pMapEntity mapEntity)
    {
      base.Initialize(mapEntity);

      if (TextureName != null)
      {
        var skinIndex = Mathf.Clamp(mapEntity.color, 0, MaxSkinIndex);
        ModelRenderer.material.mainTexture = AtlasResources.GetMobSkinTexture(TextureName, skinIndex);
      }

      // The first message carries the whole state: inventory, maturity, effects and so on.
      UpdateEntityInfo(mapEntity);
    }

    public override void AttackAnimation()
    {
      base.AttackAnimation();
      if (!Animator.isActiveAndEnabled) return;

      Animator.Play(Attack);
    }

    public virtual void Die()
    {
      Mob.Dead = true;
      BurningParticle.SetActive(false);
      StatusEffect.Stop();
      PlayDieAnimation();
    }

    public override void DieAnimation(out float animationDuration)
    {
      Die();
      animationDuration = DeathAnimLength;
    }

    public virtual void Resurrect()
    {
      Mob.Dead = false;
      ModelContainerGO.SetActive(true);
      CurrentMovementType = MobMovementType.Stop;
      UpdateMovementState();
    }

    public override void SetColor(Color color)
    {
      Color = color;
      ModelRenderer.material.color = color;
    }

    public virtual void SetHighlight(bool state, float size)
    {
      ModelRenderer.material.shader = state ? OutlineShader : DefaultShader;
      if (state && ModelRenderer.material.HasProperty(OutlineWidth))
        ModelRenderer.material.SetFloat(OutlineWidth, size);
    }

    public override void UpdateEntityInfo(pMapEntity mapEntity)
    {
      base.UpdateEntityInfo(mapEntity);

      if (mapEntity.is_burningSpecified)
        BurningParticle.SetActive(mapEntity.is_burning && !Mob.Dead);

      if (mapEntity.status_effects != null)
        UpdateStatusEffects(mapEntity.status_effects.status_effects);

      if (mapEntity.inventory != null)
        UpdateInventory(mapEntity.inventory.item_stacks);

      if (!mapEntity.mob_animationSpecified) return;

      switch (mapEntity.mob_animation)
      {
        case pMobAnimation.EATING:
          EatAnimation();
          break;
        case pMobAnimation.RUNNING:
          _isRunning = true;
          break;
        case pMobAnimation.NO_ANIMATION:
          _isRunning = false;
          break;
      }
    }

    /// <summary>
    /// Flashes the model red and brings it back to the given light colour.
    /// </summary>
    public override void VisualizeDamage(Color color)
    {
      if (_damageTween != null && _damageTween.IsPlaying()) return;

      _damageTween = DOTween.To(() => ModelRenderer.material.color, value => ModelRenderer.material.color = value, Color.red, DamageColorDuration)
        .OnComplete(() => _damageTween = DOTween.To(() => ModelRenderer.material.color, value => ModelRenderer.material.color = value, color, DamageColorDuration));
    }

    public override IList<IReleasable> Release()
    {
      _damageTween?.Kill();
      VisibilityChecker.Visible -= VisibilityCheckerOnVisible;
      VisibilityChecker.Invisible -= VisibilityCheckerOnInvisible;
      AnimationEventHandler.Died -= AnimationEventHandlerOnDied;
      return base.Release();
    }

    #endregion

    #region Methods

    /// <summary>
    /// End of the death animation: the model goes and the closing puff plays.
    /// </summary>
    protected void AnimationEventHandlerOnDied()
    {
      ModelContainerGO.SetActive(false);
      ExplosionParticle.Play();
    }

    protected virtual void EatAnimation()
    {
      if (!Animator.isActiveAndEnabled) return;

      Animator.Play(_eat);
    }

    protected virtual void EnableRenderer(bool state)
    {
      ModelRenderer.enabled = state;
      ShadowProjector.enabled = state;
    }

    protected virtual void JumpAnimation()
    {
    }

    protected override void OnMovementStarted()
    {
      base.OnMovementStarted();
      JumpAnimation();
    }

    protected virtual void PlayDieAnimation()
    {
      CurrentMovementType = MobMovementType.Stop;
      UpdateMovementState();
      if (!Animator.isActiveAndEnabled) return;

      Animator.Play(_die);
    }

    protected virtual void UpdateInventory(List<pItemStack> items)
    {
    }

    /// <summary>
    /// Hands the movement flags and the walk speed to the animator.
    /// </summary>
    protected void UpdateMovementState()
    {
      if (!Animator.isActiveAndEnabled) return;

      Animator.SetInteger(_movementType, (int) CurrentMovementType);
      Animator.SetFloat(_movementSpeed, WalkAnimationSpeed);
    }

    protected override void UnityEventServiceOnUpdate()
    {
      base.UnityEventServiceOnUpdate();
      if (Mob.Dead) return;

      // Only the walk and run flags follow the movement here; other flags belong to subclasses.
      var movement = CurrentMovementType & ~(MobMovementType.Walk | MobMovementType.Run);
      if (IsMoving) movement |= _isRunning ? MobMovementType.Run : MobMovementType.Walk;
      CurrentMovementType = movement;
      UpdateMovementState();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Effects are reset first, so an empty list clears them all; invisibility hides the model and
    /// its shadow.
    /// </summary>
    private void UpdateStatusEffects(IList<pStatusEffect> effects)
    {
      StatusEffect.Stop();

      var invisible = false;
      for (var i = 0; i < effects.Count; i++)
        if (effects[i].type == pStatusEffectType.INVISIBILITY)
          invisible = true;

      EnableRenderer(!invisible);
      CurrentBlobShadowVisibilityConditions = invisible
        ? CurrentBlobShadowVisibilityConditions & ~BlobShadowVisibilityConditions.NotInvisibilityEffect
        : CurrentBlobShadowVisibilityConditions | BlobShadowVisibilityConditions.NotInvisibilityEffect;

      if (effects.Count == 0 || Mob.Dead) return;

      var module = StatusEffect.main;
      module.startColor = CalcPotionLiquidColor(effects);
      StatusEffect.Play();
    }

    #endregion
  }
}
