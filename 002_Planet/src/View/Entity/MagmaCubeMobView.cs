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
  /// Magma cube view; it reuses the slime view, sized by maturity, with its own prefab.
  /// </summary>
  public class MagmaCubeMobView : SlimeMobView, IMagmaCubeMobView
  {
    #region Constructor

    public MagmaCubeMobView([Resource("Prefabs/Entity/MagmaCube", Name = "MagmaCube", ScenePath = "Entities/Mobs")] TestableGameObject obj,
      IMagmaCubeMob mob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, mob, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
