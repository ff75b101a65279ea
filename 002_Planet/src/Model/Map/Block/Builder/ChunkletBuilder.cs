/*
 * Builds one chunklet's mesh by walking every cell of the chunklet, reading its block data from
 * the chunk that holds it, and letting that block's builder add the faces worked out as visible
 * into one shared mesh at chunklet-local positions. Empty or stub cells and ids missing from the
 * block set are skipped. A grayscale chunk switches the mesh to grayscale materials, and the
 * callback is called even when nothing was built.
 */
using System;
using Planet.Model.Atlas;
using Planet.Tools.Map;
using Planet.View.Map;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds the mesh of one chunklet: every non-empty block in it works out which of its faces
    /// can be seen and its builder adds them, at positions local to the chunklet. Sign blocks get
    /// the text mesh kept for their position. The mesh goes to the callback, with the priority
    /// flag it was asked with.
    /// </summary>
    public class ChunkletBuilder : IChunkletBuilder
    {
        private readonly IAtlasResources _atlasResources;
        private readonly IBlockSet _blockSet;
        private readonly IMap _map;
        private readonly IMeshDataFactory _meshDataFactory;

        public ChunkletBuilder(IMap map, IBlockSet blockSet, IMeshDataFactory meshDataFactory, IAtlasResources atlasResources)
        {
            _map = map;
            _blockSet = blockSet;
            _meshDataFactory = meshDataFactory;
            _atlasResources = atlasResources;
        }

        public void Build(IChunklet chunklet, Action<IMeshData, IChunklet, bool> callback, bool onlyLight = false,
            bool isPriority = false)
        {
            // The mesh is sized for a full chunklet of blocks.
            var mesh = _meshDataFactory.Create(Chunklet.BlocksCount);
            var chunk = _map.GetChunk(chunklet.Position.X, chunklet.Position.Z);
            // A disposed or all-empty chunklet, or a stub or disposed chunk, leaves the mesh
            // empty, yet it still goes to the callback.
            if (!chunklet.IsDisposed && !chunklet.IsAllBLocksEmpty && !chunk.IsStub && !chunk.IsDisposed)
            {
                // The world position of the chunklet's local (0, 0, 0); adding a local position
                // gives the cell's world position, which is then turned into chunk-local
                // coordinates to read the data.
                var origin = Chunklet.ToWorldPosition(chunklet.Position, Vector3i.Zero);
                for (var x = 0; x < Chunklet.SizeX; x++)
                {
                    for (var y = 0; y < Chunklet.SizeY; y++)
                    {
                        for (var z = 0; z < Chunklet.SizeZ; z++)
                        {
                            var localPos = new Vector3i(x, y, z);
                            var worldPos = origin + localPos;
                            var chunkLocal = Chunk.ToLocalPosition(worldPos);
                            var blockData = chunk.GetBlockData(chunkLocal.X, chunkLocal.Y, chunkLocal.Z);
                            if (blockData.IsEmpty || blockData.IsStub)
                            {
                                continue;
                            }

                            var block = _blockSet[blockData.Id];
                            if (block == null)
                            {
                                continue;
                            }

                            int vertexCount;
                            // Builders read FacesMask: 0 draws nothing, and Block.Full only marks
                            // the block as handled.
                            blockData.FacesMask = block.GetVisibleFaces(blockData, worldPos, out vertexCount);
                            ITextMeshGameObject textMesh;
                            // textMesh stays null where no sign text is kept for this position.
                            chunklet.SignBlockText.TryGetValue(localPos, out textMesh);
                            block.Build(localPos, worldPos, mesh, onlyLight, blockData, block, textMesh);
                        }
                    }
                }
            }

            // Runs after all blocks are added, whether or not any were built.
            if (chunk.IsGrayscale)
            {
                mesh.SetGrayscaledMaterials(_atlasResources);
            }

            callback(mesh, chunklet, isPriority);
        }
    }
}
