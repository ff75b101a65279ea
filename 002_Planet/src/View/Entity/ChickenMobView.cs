/*
 * Breedable chicken view. After each base update it adds or clears the Fall movement flag from the
 * vertical velocity, then refreshes the movement state.
 */
using System;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
  public class ChickenMobView : BreedableMobEntityView, IChickenMobView
  {
    #region Properties

    /// <summary>
    /// Any vertical speed with magnitude above 1e-06 counts, so moving upward also sets Fall.
    /// </summary>
    private bool IsFalling { get { return Math.Abs(Velocity.y) > 1e-06f; } }

    protected override int MaxSkinIndex
    {
      get { return 2; }
    }

    protected override string TextureName
    {
      get { return "Chicken"; }
    }

    #endregion

    #region Constructor

    public ChickenMobView([Resource("Prefabs/Entity/Chicken", Name = "Chicken", ScenePath = "Entities/Mobs")] TestableGameObject obj, IChickenMob chickenMapEntity,
                                                            IUnityEventService unityEventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
    : base(obj, chickenMapEntity, unityEventService, movementInterpolator, atlasResources)
    {
    }

    #endregion

    #region Mob methods

    protected override void UnityEventServiceOnUpdate()
    {
      base.UnityEventServiceOnUpdate();

      // Fall is ORed in or masked out with its complement, and every other movement flag is kept.
      CurrentMovementType = (IsFalling ? CurrentMovementType | MobMovementType.Fall : CurrentMovementType & ~MobMovementType.Fall);
      // Runs after the flag change so the movement state reflects this frame's fall status.
      UpdateMovementState();
    }

    #endregion
  }
}
