/*
 * Builds a request to use one block and stores it in the use-block slot of Msg. The block is
 * identified by its chunk and by its position inside that chunk. TDLBlockParser packs the in-chunk
 * position into a single index, and ExtractPosition unpacks it again in ToString. The action
 * requires being on the map and is logged.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class UseBlockAction : ProtoAction
    {
        /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */

        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.USE_BLOCK_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.use_block_action; }
        }

        public UseBlockAction(Vector3i blockPosition, Vector2i chunkPosition)
        {
            protocol.pUseBlockAction ubAction = new protocol.pUseBlockAction
            {
                chunk_position = new protocol.pChunkPosition { x = chunkPosition.X, z = chunkPosition.Z }, // The chunk in which action is being performed.
                block_index = TDLBlockParser.PackPos(blockPosition) // The position of the block inside the chunk is being used
            };

            Msg.use_block_action = ubAction;
        }

        public override string ToString()
        {
            // Shows the chunk as text and the block position recovered from the packed index, so
            // the log shows the position that was actually sent.
            return string.Format("{0}: chunk_position:{1}; local_position:{2}]", ProtoMessage, Msg.use_block_action.chunk_position.ConvertToString(), TDLBlockParser.ExtractPosition(Msg.use_block_action.block_index));
        }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.OnMap; }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }
    }
}
