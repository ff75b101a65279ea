using System;
using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
  /// <summary>
  /// Iron golem view; raises Hit once when the swing of its attack animation lands.
  /// </summary>
  public class IronGolemMobView : TamableMobEntityView, IIronGolemMobView
  {
    #region Events

    /// <summary>
    /// Raised at the hit frame of the attack animation. Subscribers are dropped after each raise,
    /// so a handler added for one hit fires for that hit only.
    /// </summary>
    public event Action Hit;

    #endregion

    #region Properties

    protected override int MaxSkinIndex
    {
      get { return 0; }
    }

    protected override string TextureName
    {
      get { return "IronGolem"; }
    }

    #endregion

    #region Constructor

    public IronGolemMobView([Resource("Prefabs/Entity/IronGolem", Name = "IronGolem", ScenePath = "Entities/Mobs")] TestableGameObject obj,
      IIronGolemMob mob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, mob, eventService, movementInterpolator, atlasResources)
    {
      AnimationEventHandler.Hit += AnimationEventHandlerOnHit;
    }

    #endregion

    #region Mob methods

    public override IList<IReleasable> Release()
    {
      AnimationEventHandler.Hit -= AnimationEventHandlerOnHit;
      Hit = null;
      return base.Release();
    }

    #endregion

    #region Private methods

    private void AnimationEventHandlerOnHit()
    {
      var hit = Hit;
      Hit = null;
      if (hit != null) hit();
    }

    #endregion
  }
}
