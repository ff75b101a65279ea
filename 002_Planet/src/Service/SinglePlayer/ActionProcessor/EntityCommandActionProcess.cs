/*
 * Toggles the staying state of a tameable entity named by id and returns the chunk that entity is
 * in. Ids that are unknown, or that name an entity which is not tameable, are ignored with null.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class EntityCommandActionProcess : BaseActionProcess
    {
        private readonly IEntityPhysicsService _entityPhysicsService;


        public EntityCommandActionProcess(IProcessEventService  processEventService,
                                          IEntityPhysicsService entityPhysicsService) : base(processEventService)
        {
            _entityPhysicsService = entityPhysicsService;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var    entityCommandAction = action.Msg.entity_command_action;
            // The `as` cast yields null both for a missing entity and for one that is not an
            // ITameableEntity, so a single check covers both cases.
            ITameableEntity tameableEntity      = _entityPhysicsService.GetEntity(entityCommandAction.entity_id) as ITameableEntity;
            if (tameableEntity == null)
            {
                return null;
            }

            tameableEntity.ToggleStaying();
            // ChunkPosition is read after the toggle.
            return new List<Vector2i> {tameableEntity.ChunkPosition};
        }

        #endregion
    }
}
