/*
 * Stream processor that sends ProtoAction objects and raises ActionSent with an action.
 */
using System;
using Zenjector.Interface;

namespace Planet.Service.Network
{
	public interface INetworkWriter : INetworkProcessor, IReleasable
	{
		event Action<ProtoAction> ActionSent;

		void Send(ProtoAction action);
	}
}
