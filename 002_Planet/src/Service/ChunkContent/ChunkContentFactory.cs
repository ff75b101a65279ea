/*
 * Hands out chunk contents from a shared pool and takes them back. Create draws one from the pool
 * and subscribes to its Disposing event. When that event fires, the content is unsubscribed, reset
 * and put back in the pool. Every pool call runs under a lock on the pool object.
 */
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Tools.Pool;
using Zenject;

namespace Planet.Service.ChunkContent
{
    internal class ChunkContentFactory : IChunkContentFactory
    {
        private readonly InterfacePool<IChunkContent> _cache;

        public ChunkContentFactory(DiContainer kernel, IOptions options)
        {
            // With a look radius of 3 the depth is 7, so the pool starts with a capacity of 7*7 =
            // 49.
            int chunkletDepth = options.ChunkletLookRadius*2 + 1;
            var capacity = (uint) (chunkletDepth*chunkletDepth);
            _cache = new InterfacePool<IChunkContent>(kernel, capacity, capacity);
        }

        public IChunkContent Create()
        {
            lock (_cache)
            {
                IChunkContent result = _cache.Get();
                result.Disposing += OnDisposing;
                return result;
            }
        }

        public void Recreate()
        {
            lock (_cache)
            {
                _cache.Recreate();
            }
        }

        public void Resize(uint newCapacity)
        {
            lock (_cache)
            {
                _cache.Resize(newCapacity);
            }
        }

        private void OnDisposing(IChunkContent chunkContent)
        {
            // Unsubscribing first means a content that is handed out again gets only the one
            // handler that its next Create adds, not a second one.
            chunkContent.Disposing -= OnDisposing;
            chunkContent.Reset();
            lock (_cache)
            {
                _cache.Put(chunkContent);
            }
        }
    }
}
