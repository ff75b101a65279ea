/*
 * Builds a subscription to a set of map chunks and stores it in the subscribe-chunks slot of Msg.
 * Each chunk's X and Z are copied into a protocol chunk position. ToString reads those positions
 * back for logging. The action requires being on the map and relies on the ProtoAction default for
 * Logging.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
    public class SubscribeChunksAction : ProtoAction
    {
        /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.SUBSCRIBE_CHUNKS_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.subscribe_chunks_action; }
        }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.OnMap; }
        }

        //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

        public SubscribeChunksAction(IList<Vector2i> chunks)
        {
            // An empty input list yields a message with no chunk positions. Positions keep the
            // order and any duplicates of the input.
            var pChunks = new List<protocol.pChunkPosition>();

            for (int i = 0; i < chunks.Count; i++)
            {
                Vector2i chunk = chunks[i];
                var pChunk = new protocol.pChunkPosition { x = chunk.X, z = chunk.Z };
                pChunks.Add(pChunk);
            }

            var subscribeMessage = new protocol.pSubscribeChunksAction();
            subscribeMessage.chunk_positions.AddRange(pChunks);
            Msg.subscribe_chunks_action = subscribeMessage;
        }

        public override string ToString()
        {
            // The cast is valid because ProtoMessage returns the subscribe-chunks field set in the
            // constructor.
            List<protocol.pChunkPosition> targetChunks = ((protocol.pSubscribeChunksAction)ProtoMessage).chunk_positions;

            var strChunks = new string[targetChunks.Count];

            for (int i = 0; i < targetChunks.Count; i++)
            {
                protocol.pChunkPosition pChunk = targetChunks[i];
                strChunks[i] = String.Format("{0},{1}", pChunk.x, pChunk.z);
            }

            // Example: chunks (1,2) and (3,-4) print as "Subscribe chunks: 1,2 ; 3,-4".
            string strChunksToPrint = String.Join(" ; ", strChunks);
            return "Subscribe chunks: " + strChunksToPrint;
        }
    }
}
