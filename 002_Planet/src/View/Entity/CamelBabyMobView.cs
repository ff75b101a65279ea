/*
 * Camel view bound to the CamelBaby prefab and model. It reuses all camel behaviour, including the
 * Camel texture name and a maximum skin index of 2.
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
  public class CamelBabyMobView : CamelMobView, ICamelBabyMobView
  {
    #region Constructor

    public CamelBabyMobView([Resource("Prefabs/Entity/CamelBaby", ScenePath = "Entities/Mobs")] TestableGameObject obj,  ICamelBabyMob camelBaby, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
      : base(obj, camelBaby, eventService, movementInterpolator, atlasResources)
    {
    }

    #endregion
  }
}
