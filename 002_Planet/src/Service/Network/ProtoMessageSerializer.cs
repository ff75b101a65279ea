/*
 * Frames protocol messages on a stream with a four-byte big-endian length prefix and no field
 * header. One shared serializer instance is used for both directions.
 */
using System.IO;
using ProtoBuf;
using Planet.Service.Network;

namespace Planet.Service.Network
{
    public class ProtoMessageSerializer
    {
        private static readonly WrldSerializer Serializer = new WrldSerializer();

        public static void Serialize(Stream stream, ProtoAction protoAction)
        {
            // The runtime type of Msg selects the schema; a 300-byte body is written as prefix 00
            // 00 01 2C followed by the body.
            Serializer.SerializeWithLengthPrefix(stream, protoAction.Msg, protoAction.Msg.GetType(), PrefixStyle.Fixed32BigEndian, 0);
        }

        public static protocol.pMessage Deserialize(Stream stream)
        {
            // Reading always decodes as protocol.pMessage, whatever type was written.
            var msg = Serializer.DeserializeWithLengthPrefix(stream, null, typeof(protocol.pMessage), PrefixStyle.Fixed32BigEndian, 0);
            return (protocol.pMessage)msg;
        }
    }
}
