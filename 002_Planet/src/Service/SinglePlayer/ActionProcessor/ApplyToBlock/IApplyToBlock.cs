/*
 * Declares a releasable step that tries to act on one block given its data, its local position and
 * its chunk position; the bool reports the outcome, and the out list of chunk positions must be
 * assigned on every return.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    public interface IApplyToBlock : IReleasable
    {
        bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks);
    }
}
