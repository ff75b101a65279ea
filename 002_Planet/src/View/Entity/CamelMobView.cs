/*
 * Breedable view for the camel, loaded from the Camel prefab. It differs from its base only in the
 * Camel texture name and a maximum skin index of 2, which the inherited skin logic reads.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
  public class CamelMobView : BreedableMobEntityView, ICamelMobView
  {
    #region Properties

    protected override int MaxSkinIndex
    {
      get { return 2; }
    }

    protected override string TextureName
    {
      get { return "Camel"; }
    }

    #endregion

    #region Constructor

    public CamelMobView([Resource("Prefabs/Entity/Camel", ScenePath = "Entities/Mobs")] TestableGameObject obj, ICamelMob camel, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
    : base(obj, camel, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
