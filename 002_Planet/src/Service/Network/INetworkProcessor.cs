/*
 * Base for stream workers: a stream is supplied with SetStream, the worker is started and stopped,
 * and IOFailed signals I/O failure.
 */
using System;
using System.IO;
using Zenjector.Interface;

namespace Planet.Service.Network
{
	public interface INetworkProcessor : IReleasable
	{
        event Action IOFailed;

		void SetStream(Stream stream);

		void Start();

		void Stop();
	}
}
