/*
 * Decodes a block placed by a user into a BlockInfo and hands it to the service together with the
 * user id. The block's position comes from block_index and its type and data bytes come from
 * block_tdl, all through TDLBlockParser. The chunk coordinates are copied straight from the
 * payload.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Model.Map.Block;
    using Planet.Model.Network.Protobuf.Elements;
    using Planet.Model.Network.Protobuf.Exception;
    using Planet.Service.Network;
    using Planet.Tools.Map;

    using protocol;

    internal class PutBlockEvent : ProtoEvent
    {
        private readonly pPutBlockEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PUT_BLOCK_EVENT;
            }
        }

        public PutBlockEvent(pMessage message) : base(message)
        {
            if (message.put_block_event != null)
            {
                _event = message.put_block_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // Decoding runs each time ProcessEvent is called, not in the constructor.
            Vector3i position = TDLBlockParser.ExtractPosition(_event.block_index);
            byte type = TDLBlockParser.ExtractType(_event.block_tdl);
            byte data = TDLBlockParser.ExtractData(_event.block_tdl);
            // Position components are narrowed to short to fit BlockInfo's fields.
            var blockInfo = new BlockInfo
                            {
                                x = (short)position.X,
                                y = (short)position.Y,
                                z = (short)position.Z,
                                chunkX = _event.chunk_position.x,
                                chunkZ = _event.chunk_position.z,
                                BlockData = data,
                                blockType = type
                            };

            // user_id is cast to int for the service's parameter.
            processEventService.ProcessPutBlockEvent(blockInfo, (int)_event.user_id);
        }
    }
}
