/*
 * Describes a chunklet: a section of the map with its own mesh, bounds, dirty status and
 * visibility. It also keeps per-position tables of cauldron info, named blocks and sign text in
 * ConcurrentDictionary instances, which allow access from several threads. Building is tracked by
 * the IsBuilding and IsBuilt flags. Three events report changes of dirty state, completed builds
 * and visibility.
 */
using System.Collections.Concurrent;
using Planet.Enums;
using Planet.Tools.Map;
using Planet.View.Entity;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Model.Map
{
    public interface IChunklet
    {
        #region events
        event System.Action<IChunklet> ChangeDirtyState;
        event System.Action<DirtyStatus, IChunklet> ChunkletBuild;
        /// <summary>
        /// Passes the chunklet position together with the new visible flag, so a listener can react
        /// without holding a reference to the chunklet.
        /// </summary>
        event System.Action<Vector3i, bool> VisibleStateChanged;
        #endregion

        Bounds Bounds { get; }
        ConcurrentDictionary<Vector3i, Chunklet.CauldronInfo> CauldronsInfos { get; }
        IChunkletGameObject ChunkletGO { get; }
        DirtyStatus Dirty { get; }
        /// <summary>
        /// Both block counts are settable from outside, so the code filling the chunklet must keep
        /// them consistent with its contents.
        /// </summary>
        int EmptyBlocksCount { get; set; }
        bool HasBlockOnHeightMap { get; set; }
        bool IsAllBLocksEmpty { get; }
        bool IsBuilding { get; set; }
        bool IsBuilt { get; set; }
        bool IsDisposed { get; }
        bool IsMeshEmpty { get; }
        bool IsSolid { get; }
        bool IsStub { get; }
        bool IsVisible { get; set; }
        Mesh Mesh { get; }
        ConcurrentDictionary<Vector3i, IEntityNickname> NamedBlocks { get; }
        bool NearPlayer { get; set; }
        Vector3i Position { get; }
        ConcurrentDictionary<Vector3i, ITextMeshGameObject> SignBlockText { get; }
        int SolidBlocksCount { get; set; }

        bool CheckChunkletToBuild();
        void Disable();
        void Dispose();
        void Enable();
        void EnableRenderer(bool enable);
        void Hide();
        void SetChunkletGameObject(IChunkletGameObject chunkletGameObject);
        void SetDirty();
        void SetLightDirty();
        void SetMaterials(Material[] materials);
        void SetMesh(IMeshData meshData);
        void SetPriorityDirty();
    }
}
