/*
 * Opens or closes a block entity for the player. Process picks the branch from whichever payload
 * is set, checking the open payload first, and throws if neither is set. Both branches find the
 * tile entity by chunk and packed block index, then call the processor keyed by the tile entity
 * type's string. When the tile entity has an inventory, they also call the processor registered as
 * "Inventory". A missing tile entity on open sends a failure message. A successful open queues the
 * block-entity-opened event with main-thread priority. Each branch returns the chunk position, or
 * null when the tile entity is missing.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums.Thread;
using Planet.Model.Network.Protobuf;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.Singleplayer.TileEntityProcessor;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class OpenCloseBlockEntityProcess : BaseActionProcess
    {
        /// <summary>
        /// Processors are looked up by name on every open and close; the factory caches each one
        /// after it is first resolved.
        /// </summary>
        private readonly IProcessFactory<ITileEntityProcessor> _processFactory;
        private readonly IProtoEventFactory                    _protoEventFactory;
        private readonly IThreadController                     _threadController;
        private readonly ITileEntityService                    _tileEntityService;

        public OpenCloseBlockEntityProcess(IProcessEventService              processEventService,
                                           ITileEntityService                tileEntityService,
                                           IThreadController                 threadController,
                                           IProcessFactory<ITileEntityProcessor> processFactory,
                                           IProtoEventFactory                protoEventFactory) : base(processEventService)
        {
            _tileEntityService = tileEntityService;
            _threadController  = threadController;
            _processFactory    = processFactory;
            _protoEventFactory = protoEventFactory;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var openBlockEntityAction  = action.Msg.open_block_entity_action;
            var closeBlockEntityAction = action.Msg.close_block_entity_action;

            if (openBlockEntityAction != null)
            {
                Vector2i? chunkForUpdate = ProcessOpenBlockEntityAction(openBlockEntityAction);
                // A missing tile entity gives a null chunk, which becomes a null result, not an
                // empty list.
                return chunkForUpdate == null ? null : new List<Vector2i> {chunkForUpdate.Value};
            }

            if (closeBlockEntityAction != null)
            {
                Vector2i? chunkForUpdate = ProcessCloseBlockEntityAction(closeBlockEntityAction);
                return chunkForUpdate == null ? null : new List<Vector2i> {chunkForUpdate.Value};
            }

            // Reached only when neither the open payload nor the close payload is set.
            throw new Exception($"Incorrect action processing by OpenCloseBlockEntityProcess: {action.ProtoActionType}");
        }

        /// <summary>
        /// Adds the processor factory to the base list, so the caller releases the factory and,
        /// through it, the processors it cached.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            IList<IReleasable> releasables = base.Release();
            releasables.Add(_processFactory);
            return releasables;
        }

        #endregion

        #region Implementation

        private Vector2i? ProcessCloseBlockEntityAction(pCloseBlockEntityAction closeBlockEntityAction)
        {
            var chunkPosition = new Vector2i(closeBlockEntityAction.chunk_position.x, closeBlockEntityAction.chunk_position.z);
            Vector3i pos      = TDLBlockParser.ExtractPosition(closeBlockEntityAction.block_index);
            // Unlike opening, closing sends no failure event for a missing tile entity; it only
            // logs and returns null.
            var tileEntity = _tileEntityService.Get(chunkPosition, pos);
            if (tileEntity == null)
            {
                SLogger.LogError($"Block entity not found: {pos}");
                return null;
            }

            // A type with no registered processor yields null and is skipped; the inventory step
            // still runs.
            ITileEntityProcessor processor = _processFactory.GetProcessor(tileEntity.Type.FastToString());
            if (processor != null)
            {
                processor.Close(tileEntity);
            }

            if (tileEntity.HasInventory)
            {
                // The type-specific processor is closed before the inventory processor.
                _processFactory.GetProcessor("Inventory").Close(tileEntity);
            }

            return chunkPosition;
        }

        private Vector2i? ProcessOpenBlockEntityAction(pOpenBlockEntityAction openBlockEntityAction)
        {
            var chunkPosition = new Vector2i(openBlockEntityAction.chunk_position.x, openBlockEntityAction.chunk_position.z);
            Vector3i pos      = TDLBlockParser.ExtractPosition(openBlockEntityAction.block_index);
            var tileEntity = _tileEntityService.Get(chunkPosition, pos);

            if (tileEntity == null)
            {
                var message = new pMessage
                              {
                                  type = pMessage.Type.OPEN_BLOCK_ENTITY_FAILED_EVENT,
                                  open_block_entity_failed_event = new pOpenBlockEntityFailedEvent
                                                                   {
                                                                       error_code = ActionError.OPEN_BLOCK_ENTITY_ACTION_GENERAL_ERROR_TILE_ENTITY_NOT_FOUND
                                                                   }
                              };
                _protoEventFactory.Create(message).ProcessEvent(ProcessEventService);
                SLogger.LogError($"Block entity not found: {TDLBlockParser.ExtractPosition(openBlockEntityAction.block_index)}");
                return null;
            }

            // The event payload echoes the request's block index and chunk position and adds the
            // tile entity's type.
            var pBlock = new pBlockEntity
                         {
                             block_index    = openBlockEntityAction.block_index,
                             chunk_position = openBlockEntityAction.chunk_position,
                             type           = tileEntity.Type
                         };

            // As in closing, a type with no processor is skipped, and the type-specific Open runs
            // before the inventory Open.
            ITileEntityProcessor processor = _processFactory.GetProcessor(tileEntity.Type.FastToString());
            if (processor != null)
            {
                processor.Open(tileEntity, pBlock);
            }

            if (tileEntity.HasInventory)
            {
                _processFactory.GetProcessor("Inventory").Open(tileEntity, pBlock);
            }

            // The opened event is not sent here. It is handed to the thread controller with
            // Priority.MainThread, after both Open calls have run.
            _threadController.AddTask(() => { ProcessEventService.ProcessBlockEntityOpenedEvent(pBlock); },
                                      Priority.MainThread);

            return chunkPosition;
        }

        #endregion
    }
}
