/*
 * Reads one protobuf message from a stream and turns it into a ProtoEvent through the injected
 * factory. IOException and ObjectDisposedException are logged and rethrown. Any other failure,
 * including the factory's exception for an unsupported type, is logged and gives null. A null
 * deserialized message also gives null.
 */
using System;
using System.IO;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Network;
using Planet.Tools;

namespace Planet.Model.Network.Protobuf
{
    public class ProtoEventParser : IProtoEventParser
    {
        private readonly IProtoEventFactory _protoEventFactory;

        public ProtoEventParser(IProtoEventFactory protoEventFactory)
        {
            _protoEventFactory = protoEventFactory;
        }

        public ProtoEvent Parse(Stream stream)
        {
            try
            {
                var protocolMessage = ProtoMessageSerializer.Deserialize(stream);

                if (protocolMessage != null) 
                    return _protoEventFactory.Create(protocolMessage);
            }
            catch (IOException ex)
            {
                SLogger.LogError(StringTools.ConcatenateStrings("IOException :", ex.ToString()));
                throw;
            }
            catch (ObjectDisposedException ex)
            {
                SLogger.LogError(StringTools.ConcatenateStrings("ObjectDisposedException :", ex.ToString()));
                throw;
            }
            catch (System.Exception ex)
            {
                SLogger.LogError(StringTools.ConcatenateStrings("Failed to deserialize ProtoBuff event ", ex.ToString()));
                return null;
            }

            // Reached only when deserialization returned null without throwing.
            return null;
        }
    }
}
