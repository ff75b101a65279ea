/*
 * Requests opening the block entity at a block position. It sends the chunk coordinates plus the
 * block position packed into one index by TDLBlockParser.PackPos, is logged, and is valid only in
 * OnMap.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;


namespace Planet.Model.Network.Protobuf.Action
{
    public class OpenBlockEntityAction : ProtoAction
    {
        public OpenBlockEntityAction(Vector3i blockPosition, Vector2i chunkPosition)
        {
            // block_index holds the packed position rather than a Vector3i, so ToString unpacks it
            // again with TDLBlockParser.ExtractPosition.
            var openBlockEntityAction = new pOpenBlockEntityAction
            {
                block_index = TDLBlockParser.PackPos(blockPosition),
                chunk_position = new pChunkPosition
                {
                    x = chunkPosition.X,
                    z = chunkPosition.Z,
                }
            };
            Msg.open_block_entity_action = openBlockEntityAction;
        }

        public override bool Logging { get { return true; } }
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.OPEN_BLOCK_ENTITY_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.open_block_entity_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        public override string ToString()
        {
            // ConvertToString, from Planet.Tools.Extensions, formats the chunk position for the
            // log line.
            return string.Format("{0}: chunkPosition:{1}; blockPosition:{2}]", ProtoMessage, Msg.open_block_entity_action.chunk_position.ConvertToString(), TDLBlockParser.ExtractPosition(Msg.open_block_entity_action.block_index));
        }
    }
}
