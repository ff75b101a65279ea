using System.Collections.Generic;

namespace Planet.Model.Map
{
    /// <summary>
    /// Hands out mesh buffers and takes them back when they are disposed, so the buffers of built
    /// chunklets are reused. At most as many buffers as chunks on the map (Resize) are kept back.
    /// </summary>
    public class MeshDataFactory : IMeshDataFactory
    {
        private readonly Stack<IMeshData> _free = new Stack<IMeshData>();
        private readonly object _lock = new object();
        private int _created;
        private uint _maxKept = 64;

        public IMeshData Create(int vertexCount = 0)
        {
            IMeshData meshData = null;
            lock (_lock)
            {
                if (_free.Count > 0)
                {
                    meshData = _free.Pop();
                }
            }

            if (meshData == null)
            {
                meshData = new MeshData();
                meshData.Disposing += MeshDataOnDisposing;
                lock (_lock)
                {
                    _created++;
                }
            }

            meshData.Initialize(vertexCount, _created);
            return meshData;
        }

        public void Resize(uint maxChunkCount)
        {
            lock (_lock)
            {
                _maxKept = maxChunkCount;
                while (_free.Count > _maxKept)
                {
                    _free.Pop();
                }
            }
        }

        private void MeshDataOnDisposing(IMeshData meshData)
        {
            lock (_lock)
            {
                if (_free.Count < _maxKept && !_free.Contains(meshData))
                {
                    _free.Push(meshData);
                }
            }
        }
    }
}
