using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Tools.Pool;
using Planet.View.Map;
using Zenjector.Interface;

namespace Planet.Model.Map
{
    /// <summary>
    /// Hands out pooled sign texts and takes them back when their sign or chunklet goes.
    /// </summary>
    public class TextMeshGameObjectFactory : ITextMeshGameObjectFactory
    {
        /// <summary>
        /// Sign texts kept ready for reuse.
        /// </summary>
        private const uint MaxPooled = 256;

        private readonly GameObjectPool<ITextMeshGameObject> _pool;

        public TextMeshGameObjectFactory([NotNull] Zenject.DiContainer kernel)
        {
            _pool = new GameObjectPool<ITextMeshGameObject>(kernel, 0, MaxPooled);
        }

        public ITextMeshGameObject CreateSignTextMesh(string text)
        {
            var textMesh = _pool.Get();
            textMesh.Init(text);
            return textMesh;
        }

        /// <summary>
        /// Returns every sign text of the chunklet to the pool and forgets them there.
        /// </summary>
        public void PutAllFromChunklet(IChunklet chunklet)
        {
            foreach (var textMesh in chunklet.SignBlockText.Values)
            {
                _pool.Put(textMesh);
            }

            chunklet.SignBlockText.Clear();
        }

        public void PutGameObject(ITextMeshGameObject textMesh)
        {
            _pool.Put(textMesh);
        }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable> {_pool};
        }
    }
}
