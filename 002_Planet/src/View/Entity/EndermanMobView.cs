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
  /// Enderman view on the common mob hierarchy.
  /// </summary>
  public class EndermanMobView : MobEntityHierarchyView, IEndermanMobView
  {
    #region Properties

    /// <summary>
    /// A maximum index of 0 means there is only one skin.
    /// </summary>
    protected override int MaxSkinIndex
    {
      get { return 0; }
    }

    protected override string TextureName
    {
      // This is the name the texture is looked up by in the atlas.
      get { return "Enderman"; }
    }

    #endregion


    #region Constructor

    public EndermanMobView([Resource("Prefabs/Entity/Enderman", Name = "Enderman", ScenePath = "Entities/Mobs")] TestableGameObject obj,
      IEndermanMob mob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, mob, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
