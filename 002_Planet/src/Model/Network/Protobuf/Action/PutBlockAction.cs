/*
 * Builds a place-block request from the chunk, the block position packed by
 * TDLBlockParser.PackPos, and the block type and data packed by PackTDL. A block entity can
 * optionally be attached to the new block. The action is logged and valid only in OnMap.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class PutBlockAction : ProtoAction
    {
        /// <summary>
        /// The chunk position is built once and shared by the request and by any attached block
        /// entity.
        /// </summary>
        public PutBlockAction(Vector3i blockPosition, Vector2i chunkPositon, byte blockType, byte blockData, pBlockEntity blockEntity = null)
        {
            var chunkPosition = new pChunkPosition
            {
                x = chunkPositon.X,
                z = chunkPositon.Z
            };

            var blockIndex = TDLBlockParser.PackPos(blockPosition);

            // The third PackTDL argument is always 0 here, so only the type and data vary with the
            // caller.
            var putBlockRequest = new pPutBlockAction
            {
                chunk_position = chunkPosition,
                block_tdl = TDLBlockParser.PackTDL(blockType, blockData, 0),
                block_index = blockIndex,
            };

            // The caller's blockEntity object is modified in place: its chunk_position and
            // block_index are overwritten to match this block before it is attached.
            if (blockEntity != null)
            {
                blockEntity.chunk_position = chunkPosition;
                blockEntity.block_index = blockIndex;
                putBlockRequest.block_entity = blockEntity;
            }

            Msg.put_block_action = putBlockRequest;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.PUT_BLOCK_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.put_block_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        public override string ToString()
        {
            return string.Format("{0}: chunk_position:{1}; blockPosition:{2}; blockId:{3}]", ProtoMessage, Msg.put_block_action.chunk_position.ConvertToString(), TDLBlockParser.ExtractPosition(Msg.put_block_action.block_index), TDLBlockParser.ExtractType(Msg.put_block_action.block_tdl));
        }
    }
}
