/*
 * Exposes only a ChunkUpdated event carrying a chunk coordinate, plus release through IReleasable.
 */
using Planet.Tools.Map;
using System;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.UpdateBlockService
{
    [Wrappable]
    public interface IUpdateBlockService : IReleasable
    {
        event Action<Vector2i> ChunkUpdated;
    }
}
