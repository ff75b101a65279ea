/*
 * Pairs a decorator with a count; both are set once in the constructor and read-only afterwards.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
	public class DecoratorsPerChunk
	{
		public int Count { get; private set; }
		public IDecorator Decorator { get; private set; }

		public DecoratorsPerChunk(int count, IDecorator decorator)
		{
			Count = count;
			this.Decorator = decorator;
		}
	}
}
