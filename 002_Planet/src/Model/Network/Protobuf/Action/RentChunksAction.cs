/*
 * Builds the request to rent a set of chunks. Each chunk coordinate becomes a protocol chunk
 * position, these go into one rent action, and the action is stored on the message whose type the
 * base constructor has already set. The action is only allowed in the OnMap state.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Network.protobuf.Action
{
    public class RentChunksAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType
        {
            get { return pMessage.Type.RENT_CHUNKS_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.rent_chunks_action; }
        }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.OnMap; }
        }

        public RentChunksAction(int days, IList<Vector2i> chunks, bool isBonusChunk)
        {
            List<pChunkPosition> chunkPositions = new List<pChunkPosition>();

            for (int i = 0; i < chunks.Count; i++)
            {
                Vector2i vector2I = chunks[i];
                pChunkPosition chunkPosition = new pChunkPosition
                {
                    x = vector2I.X,
                    z = vector2I.Z
                };
                chunkPositions.Add(chunkPosition);
            }

            pRentChunksAction rentChunksAction = new pRentChunksAction();
            rentChunksAction.chunk_positions.AddRange(chunkPositions);
            // A bonus rental carries no day count, so days is only written for paid rentals.
            if (!isBonusChunk)
            {
                rentChunksAction.days = days;
            }
            rentChunksAction.is_bonus = isBonusChunk;
            // The action attached here is what ProtoMessage later returns.
            Msg.rent_chunks_action = rentChunksAction;

            SLogger.Log(SLogger.LogComponents.IO, () => "Renting chunks: ");
            foreach (Vector2i chunk in chunks)
            {
                // Passing the ToString method group defers formatting and gives one log entry per
                // chunk after the header.
                SLogger.Log(SLogger.LogComponents.IO, chunk.ToString);
            }
        }
    }
}
