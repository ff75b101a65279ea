/*
 * Stream processor that raises ProtoEvent objects through EventReceived; it names IReleasable
 * again, though INetworkProcessor already includes it.
 */
using System;
using Planet.Model.Network.Protobuf.Event;
using Zenjector.Interface;

namespace Planet.Service.Network
{
    public interface INetworkReader : INetworkProcessor, IReleasable
	{
		event Action<ProtoEvent> EventReceived;
	}
}
