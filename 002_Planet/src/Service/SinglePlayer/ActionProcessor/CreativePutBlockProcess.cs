/*
 * Applies a creative block placement. The action names a chunk, a packed block index and a packed
 * type field; TDLBlockParser decodes them and passes them to a virtual Process. That method turns
 * the chunk and local position into a world position and hands it to the put-block service. A
 * placement into a chunk the map does not hold is dropped with null. A placement that goes through
 * returns a one-element list holding its chunk position. Release hands the put-block service back
 * to the caller and clears the field.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Model.Map;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class CreativePutBlockProcess : BaseActionProcess
    {
        protected readonly IMap             Map;
        protected readonly IThreadController ThreadController;
        /// <summary>
        /// Set to true in the constructor and to false in Release.
        /// </summary>
        protected          bool              Initialized;
        protected          ISingleplayerPutBlockService PutBlockService;

        public CreativePutBlockProcess(IProcessEventService          processEventService,
                                       ISingleplayerPutBlockService  putBlockService,
                                       IMap                          map,
                                       IThreadController             threadController
        ) : base(processEventService)
        {
            PutBlockService  = putBlockService;
            ThreadController = threadController;
            Map              = map;

            Initialized = true;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var putBlockAction = action.Msg.put_block_action;

            var chunkPosition = new Vector2i(putBlockAction.chunk_position.x, putBlockAction.chunk_position.z);
            // A missing chunk ends the action with null before anything is decoded.
            if (!Map.IsChunkPresent(chunkPosition))
            {
                return null;
            }

            byte type      = TDLBlockParser.ExtractType(putBlockAction.block_tdl);
            var  localCoor = TDLBlockParser.ExtractPosition(putBlockAction.block_index);
            var  beCast    = putBlockAction.block_entity;

            Process(type, chunkPosition, localCoor, beCast);

            return new List<Vector2i> {chunkPosition};
        }

        public override IList<IReleasable> Release()
        {
            // Release clears the thread controller's tasks and adds PutBlockService to the base
            // list so the caller releases it. The field is null afterwards, so Process must not
            // run after Release.
            Initialized = false;
            ThreadController.Clear();

            IList<IReleasable> releasables = base.Release();
            releasables.Add(PutBlockService);
            PutBlockService = null;
            return releasables;
        }

        #endregion

        /// <summary>
        /// Subclasses can override this to change how a decoded placement is applied. The base
        /// version converts the chunk and local position to a world position before calling the
        /// service.
        /// </summary>
        protected virtual void Process(byte itemId, Vector2i chunkPos, Vector3i localPos, protocol.pBlockEntity blockEntity)
        {
            var blockPos = Chunk.ToWorldPosition(chunkPos, localPos);
            PutBlockService.BlockDataChangedFromClient(blockPos, itemId, blockEntity);
        }
    }
}
