/*
 * Breedable view for the cow, loaded from the Cow prefab. It differs from its base only in the Cow
 * texture name and a maximum skin index of 2.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
  public class CowMobView : BreedableMobEntityView, ICowMobView
  {
    #region Properties

    protected override int MaxSkinIndex
    {
      get { return 2; }
    }

    protected override string TextureName
    {
      get { return "Cow"; }
    }

    #endregion

    #region Constructor

      public CowMobView([Resource("Prefabs/Entity/Cow", Name = "Cow", ScenePath = "Entities/Mobs")] TestableGameObject obj, ICowMob cowMapEntity, IUnityEventService eventService,  IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, cowMapEntity, eventService, movementInterpolator, atlasResources)
      {
    }

    #endregion
  }
}
