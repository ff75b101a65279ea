/*
 * Shared start/finish contract, with matching events and a finished flag, that the benchmark
 * record and replay interfaces both extend.
 */
using System;

namespace Planet.Service.Benchmark
{
	public interface IBenchmark
	{
		bool IsFinish { get; }

		event Action BenchmarkStart;
		event Action BenchmarkFinish;
		
		void Start();
		void Finish();
	}
}
