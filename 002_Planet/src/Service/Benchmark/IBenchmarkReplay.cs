/*
 * Benchmark replay that hands back the current server and input data as BenchmarkData lists and
 * loads a chunk by its position.
 */
using System.Collections.Generic;
using Planet.Tools.Map;

namespace Planet.Service.Benchmark
{
	public interface IBenchmarkReplay : IBenchmark
	{
		List<BenchmarkData> GetCurrentServerData();
		List<BenchmarkData> GetCurrentInputData();
		void LoadChunk(Vector2i position);
	}
}
