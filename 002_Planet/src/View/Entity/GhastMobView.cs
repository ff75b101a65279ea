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
  /// Ghast view on the common mob hierarchy.
  /// </summary>
  public class GhastMobView : MobEntityHierarchyView, IGhastMobView
  {
    #region Properties

    /// <summary>
    /// The highest skin index is 0, so the ghast has a single skin.
    /// </summary>
    protected override int MaxSkinIndex
    {
      get { return 0; }
    }

    protected override string TextureName
    {
      get { return "Ghast"; }
    }

    #endregion


    #region Constructor

    /// <summary>
    /// The attribute names the Ghast prefab this view is built from.
    /// </summary>
    public GhastMobView([Resource("Prefabs/Entity/Ghast", Name = "Ghast", ScenePath = "Entities/Mobs")] TestableGameObject obj,
      IGhastMob mob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, mob, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
