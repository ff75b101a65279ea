/*
 * Declares the contract for turning an IChunk into an array of IChunklet values and then building,
 * disposing, rendering and highlighting them, with level-of-detail updates around the player's
 * chunklet position and text meshes for labels. Finished builds and visibility changes are
 * announced through the two events keyed by Vector3i position.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Tools.Map;
using Planet.View.Entity;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Controller.Map
{
    public interface IChunkletsController
    {
        event Action<Vector3i> ChunkletBuilt;
        event Action<Vector3i, bool> VisibleStateChanged;

        /// <summary>
        /// This flag has a public setter, so any holder of the interface can change it, not only
        /// the implementation.
        /// </summary>
        bool IsAllInitialChunksBuilt { get; set; }

        void BuildChunklet(IChunklet chunklet);
        void ClearChunksToBuild();
        IChunklet[] CreateChunklets(IChunk chunk);
        ITextMeshGameObject CreateTextMesh(string text);
        void Destroy();
        void DisposeChunklet(IChunklet chunklet);
        void EnableChunkletsRenderer(bool enable);
        Mesh GetChunkletMesh(Vector3i chunkletPosition);
        void HighlightPlayersRentedChunks(bool enable);
        void Initialize(int loadRadius, Vector3i playerChunkletPosition);
        IEnumerable<IEntityNickname> NamedBlocksIter();
        /// <summary>
        /// This takes an unsigned diameter, while Initialize takes a signed radius, so the two
        /// calls do not take the same kind of value.
        /// </summary>
        void ResizeMap(uint loadDiameter);
        void Update();
        void UpdateLOD(Vector3i playerChunkletPosition);
    }
}
