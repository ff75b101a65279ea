/*
 * Declares the service that tracks blocks needing ticks and registers dynamic block behaviour by
 * byte id. It reports affected positions through ChangeBlockChunks, and Start and Stop bracket its
 * run.
 */
using Planet.Model.Singleplayer.Map;
using Planet.Tools.Map;
using System;
using System.Collections.Generic;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.TickBlocksService
{
    [Wrappable]
    public interface ITickBlocksService : IReleasable
    {
        event Action<IEnumerable<Vector3i>> ChangeBlockChunks;

        /// <summary>
        /// A call with only a position binds to this overload and passes updateNearBlocks = true.
        /// RemoveBlockWithTick defaults the same flag to false.
        /// </summary>
        void AddBlockWithTick(Vector3i position, bool updateNearBlocks = true);

        void AddBlockWithTick(Vector3i position, int id);

        void ClearBlocksWithTickOnChunk(Vector2i position);

        void RegisterDynamicBlock(byte id, IBlockDynamic block);

        void RemoveBlockWithTick(Vector3i position, bool updateNearBlocks = false);

        void Start(bool isSurvival);

        void Stop();

        void UpdateNearBlocks(Vector3i position);
    }
}
