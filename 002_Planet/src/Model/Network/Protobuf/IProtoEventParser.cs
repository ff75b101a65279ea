/*
 * Reads one typed protocol event from a stream of incoming bytes.
 */
using Planet.Model.Network.Protobuf.Event;
using System.IO;

namespace Planet.Model.Network.Protobuf
{
	public interface IProtoEventParser
	{
		ProtoEvent Parse(Stream stream);
	}
}
