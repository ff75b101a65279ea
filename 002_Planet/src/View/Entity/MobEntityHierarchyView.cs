using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity
{
  /// <summary>
  /// Mob view over the common mob prefab hierarchy: the animated model under "Model", its skinned
  /// mesh under "Model/mob" and the particles and blob shadow under "SFX".
  /// </summary>
  public abstract class MobEntityHierarchyView : MobEntityView
  {
    #region Specified injections

    /// <summary>
    /// Each path is looked up in the mob prefab, so renaming or moving a child there leaves these
    /// fields unresolved.
    /// </summary>
    [Specify("Model/mob")]
    private VisibilityChecker _visibilityChecker;

    [Specify("Model")]
    private AnimationEventHandler _animationEventHandler;

    /// <summary>
    /// Animator, event handler and container all sit on the "Model" object; only the requested type
    /// tells them apart.
    /// </summary>
    [Specify("Model")]
    private Animator _animator;

    [Specify("Model")]
    private GameObject _modelContainerGO;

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

    /// <summary>
    /// Same object as _blobShadowProjector, taken once as a GameObject and once as its Projector
    /// component.
    /// </summary>
    [Specify("SFX/BlobShadowProjector")]
    private Projector _shadowProjector;

    [Specify("SFX/StatusEffect")]
    private ParticleSystem _statusEffect;

    #endregion

    #region Constructor

    /// <summary>
    /// The base constructor takes atlasResources before movementInterpolator, the reverse of this
    /// signature; keep that order when passing them on.
    /// </summary>
    protected MobEntityHierarchyView(TestableGameObject obj, IMobEntity modelEntity, IUnityEventService eventService,
      IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, modelEntity, eventService, atlasResources, movementInterpolator)
    {
    }

    #endregion

    #region Properties

    public override SkinnedMeshRenderer ModelRenderer { get { return _modelRenderer; } }

    protected override AnimationEventHandler AnimationEventHandler { get { return _animationEventHandler; } }

    protected override Animator Animator { get { return _animator; } }

    protected override GameObject BlobShadowProjector { get { return _blobShadowProjector; } }

    protected override GameObject BurningParticle { get { return _burningParticle; } }

    protected override ParticleSystem ExplosionParticle { get { return _explosionParticle; } }

    protected override GameObject ModelContainerGO { get { return _modelContainerGO; } }

    protected override Transform ModelTransform { get { return _modelTransform; } }

    protected override Projector ShadowProjector { get { return _shadowProjector; } }

    protected override ParticleSystem StatusEffect { get { return _statusEffect; } }

    protected override VisibilityChecker VisibilityChecker { get { return _visibilityChecker; } }

    #endregion
  }
}
