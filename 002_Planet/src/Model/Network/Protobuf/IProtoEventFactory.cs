/*
 * Turns a received protocol message into a typed protocol event object.
 */
using Planet.Model.Network.Protobuf.Event;
using protocol;

namespace Planet.Model.Network.Protobuf
{
	public interface IProtoEventFactory
	{
		ProtoEvent Create(pMessage message);
	}
}
