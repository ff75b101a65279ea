/*
 * Applies a held item to an entity for a protobuf action. Process looks up the entity by id, picks
 * the entity processor registered under its entity type's string name, and lets it apply. A
 * successful apply returns the entity's chunk for re-rendering; a missing processor or a false
 * result returns null. Release hands the processor factory to the base release list.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.EntityProcessor;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class ApplyItemToEntityProcess : BaseActionProcess
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IProcessFactory<IEntityProcessor> _processFactory;

        public ApplyItemToEntityProcess(IProcessEventService processEventService, IEntityPhysicsService entityPhysicsService, IProcessFactory<IEntityProcessor> processFactory) : base(processEventService)
        {
            _entityPhysicsService = entityPhysicsService;
            _processFactory = processFactory;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            var applyAction = action.Msg.apply_item_to_entity_action;
            var entity = _entityPhysicsService.GetEntity(applyAction.entity_id);
            // Processors are keyed by the entity type's string form, so types without a registered
            // processor get null here.
            var processor = _processFactory.GetProcessor(entity.EntityType.FastToString());
            List<Vector2i> reRenderChunks = null;
            
            if (processor != null)
            {
                // Only the chunk the entity stands in is marked for re-render.
                reRenderChunks = processor.Apply(entity)
                    ? new List<Vector2i> { entity.ChunkPosition }
                    : null;
            }
            
            return reRenderChunks;
        }

        public override IList<IReleasable> Release()
        {
            var releases = base.Release();
            releases.Add(_processFactory);
            
            return releases;
        }
    }
}
