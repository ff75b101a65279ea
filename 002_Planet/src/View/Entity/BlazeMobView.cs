/*
 * Shows the Blaze mob from its prefab. When a server update carries the ATTACK mob animation, it
 * plays the Attack state and the ghast fireball sound at the mob's position.
 */
using Planet.Controller.Audio;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using Planet.View.Entity.Mobs;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Zenject;

namespace Planet.View.Entity
{
  public class BlazeMobView : MobEntityHierarchyView, IBlazeMobView
  {
    #region Readonly fields

    private readonly IAudioController _audioController;

    #endregion
    
    #region Constructor

    public BlazeMobView([Resource("Prefabs/Entity/Blaze", ScenePath = "Entities/Mobs")] TestableGameObject obj,
    IBlazeMob modelEntity, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources, IAudioController audioController)
      : base(obj, modelEntity, eventService, movementInterpolator, atlasResources)
    {
      _audioController = audioController;
    }

    #endregion

    #region Mob methods

    public override void UpdateEntityInfo(pMapEntity mapEntity)
    {
      base.UpdateEntityInfo(mapEntity);

      // The animation field must be present and the animator active; every animation value other
      // than ATTACK is ignored.
      if (!mapEntity.mob_animationSpecified || !Animator.isActiveAndEnabled) return;

      switch (mapEntity.mob_animation)
      {
        case pMobAnimation.ATTACK:
          Animator.Play(Attack);
          _audioController.PlayGhastFireball(Mob.Position); 
          break;
      }
    }

    #endregion
  }
}
