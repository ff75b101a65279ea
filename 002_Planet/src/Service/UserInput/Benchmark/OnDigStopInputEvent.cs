/*
 * Turns a dig-stop input event into a byte array by running the base class's writer logic on an
 * in-memory stream.
 */
using System;
using System.IO;

namespace Planet.Service.UserInput.Benchmark
{
	public class OnDigStopInputEvent : InputEventSerializer
	{
		protected override InputEventType Type => InputEventType.OnDigStop;

        public byte[] Serialize()
        {
			using (MemoryStream stream = new MemoryStream())
			using (BinaryWriter data = new BinaryWriter(stream))
			{
				Serialize(data);
				// Copies out the bytes written so far, before the using blocks dispose the writer
				// and stream.
				return stream.ToArray();
			}
		}
	}
}
