/*
 * Base view for mobs that breed. Each server update may set the baby flag, pass hunger to the
 * model entity, and start or stop a breeding particle effect. Each field is acted on only when its
 * Specified flag is set, so a field that isn't sent leaves the earlier state in place.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity
{
  public abstract class BreedableMobEntityView : MobEntityHierarchyView, IBreedableMobEntityView
  {
    #region Specified injections

    [Specify("SFX/BreedingParticle")]
    private ParticleSystem _breedingParticle;

    #endregion

    #region Readonly fields

    private readonly IBreedableMobEntity _modelEntity;

    #endregion
    #region Constructor


    protected BreedableMobEntityView(TestableGameObject obj, IBreedableMobEntity modelEntity, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, modelEntity, eventService, movementInterpolator, atlasResources)
    {
      _modelEntity = modelEntity;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Set to true by maturity 1 and to false by any other sent value; it is unchanged when
    /// maturity isn't sent.
    /// </summary>
    public bool IsBaby { get; private set; }

    #endregion

    #region Mob methods

    public override void UpdateEntityInfo(pMapEntity mapEntity)
    {
      base.UpdateEntityInfo(mapEntity);

      if (mapEntity.maturitySpecified)
        IsBaby = mapEntity.maturity == 1;

      if (mapEntity.is_hungrySpecified)
        _modelEntity.SetHungry(mapEntity.is_hungry);

      if (mapEntity.is_in_loveSpecified)
      {
        if (mapEntity.is_in_love)
          StartBreedingParticle();
        else
          StopBreedingParticle();
      }
    }

    #endregion

    #region Protected methods

    protected virtual void StartBreedingParticle()
    {
      // Guarded by isPlaying so that repeated in-love updates don't restart the effect.
      if (!_breedingParticle.isPlaying) _breedingParticle.Play();
    }

    protected virtual void StopBreedingParticle()
    {
      // Stops only a running effect, so repeated not-in-love updates do nothing.
      if (_breedingParticle.isPlaying) _breedingParticle.Stop();
    }

    #endregion
  }
}
