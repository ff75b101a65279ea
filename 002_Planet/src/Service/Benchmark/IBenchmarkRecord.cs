/*
 * Benchmark recorder that takes raw byte payloads for server events, user input and chunk data;
 * only chunk data also carries a chunk position.
 */
using Planet.Tools.Map;

namespace Planet.Service.Benchmark
{
	public interface IBenchmarkRecord : IBenchmark
	{
		void RecordServerEvent(byte[] data);
		void RecordUserInputEvent(byte[] data);
		void RecordChunkDataEvent(byte[] data, Vector2i position);
	}
}
