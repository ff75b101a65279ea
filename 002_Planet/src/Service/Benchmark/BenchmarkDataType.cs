/*
 * Categories of benchmark data: input, server and chunk events.
 */
namespace Planet.Service.Benchmark
{
    public enum BenchmarkDataType
    {
        InputEvent,
        ServerEvent,
        ChunkEvents,
    }
}
