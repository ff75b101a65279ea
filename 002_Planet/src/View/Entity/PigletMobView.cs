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
  /// Piglet view; it reuses the pig view with its own prefab.
  /// </summary>
  public class PigletMobView : PigMobView, IPigletMobView
  {
    #region Constructor

    /// <summary>
    /// Texture name and skin index come from PigMobView; only the prefab and the model type differ.
    /// </summary>
    public PigletMobView([Resource("Prefabs/Entity/Piglet", Name = "Piglet", ScenePath = "Entities/Mobs")] TestableGameObject obj,
      IPigletMob mob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, mob, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
