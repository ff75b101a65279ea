/*
 * Builds an unsubscribe request for a list of map chunks and stores it in the unsubscribe-chunks
 * slot of Msg. Each position is copied from the X and Z of one input chunk. ToString reads the
 * list back for logging. The action requires being on the map and uses the ProtoAction default for
 * Logging.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
    public class UnSubscribeChunksAction : ProtoAction
    {
        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.UNSUBSCRIBE_CHUNKS_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.unsubscribe_chunks_action; }
        }
        //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

        public UnSubscribeChunksAction(List<Vector2i> chunks)
        {
            // Positions are first written into an array sized to the input count, then appended in
            // one call. An empty list gives a message with no positions.
            var pChunks = new protocol.pChunkPosition[chunks.Count];

            for (int i = 0; i < chunks.Count; i++)
            {
                pChunks[i] = new protocol.pChunkPosition() { x = chunks[i].X, z = chunks[i].Z };
            }

            var unSubscribeMessage = new protocol.pUnsubscribeChunksAction();
            unSubscribeMessage.chunk_positions.AddRange(pChunks);
            Msg.unsubscribe_chunks_action = unSubscribeMessage;
        }

        public override string ToString()
        {
            // The cast holds because ProtoMessage returns the unsubscribe field set in the
            // constructor.
            List<protocol.pChunkPosition> targetChunks = ((protocol.pUnsubscribeChunksAction)ProtoMessage).chunk_positions;

            var strChunks = new string[targetChunks.Count];

            for (int i = 0; i < targetChunks.Count; i++)
            {
                protocol.pChunkPosition pChunk = targetChunks[i];
                strChunks[i] = String.Format("{0},{1}", pChunk.x, pChunk.z);
            }

            // Example: chunks (0,5) and (-1,2) print as "Unsubscribe chunks: 0,5 ; -1,2".
            string strChunksToPrint = String.Join(" ; ", strChunks);
            return "Unsubscribe chunks: " + strChunksToPrint;
        }

        /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.OnMap; }
        }

    }
}
