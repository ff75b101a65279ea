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
  /// Goat view with its own texture name; breeding behaviour is inherited.
  /// </summary>
  public class GoatMobView : BreedableMobEntityView, IGoatMobView
  {
    #region Properties

    /// <summary>
    /// The highest skin index is 0, so goats have a single skin; goatlings inherit this.
    /// </summary>
    protected override int MaxSkinIndex
    {
      get { return 0; }
    }

    /// <summary>
    /// Goatlings do not override this, so they show the goat texture too.
    /// </summary>
    protected override string TextureName
    {
      get { return "Goat"; }
    }

    #endregion


    #region Constructor

    /// <summary>
    /// The attribute names the Goat prefab this view is built from.
    /// </summary>
    public GoatMobView([Resource("Prefabs/Entity/Goat", Name = "Goat", ScenePath = "Entities/Mobs")] TestableGameObject obj,
      IGoatMob mob, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, mob, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
