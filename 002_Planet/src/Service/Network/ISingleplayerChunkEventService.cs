/*
 * Passes a list of chunk positions from ProcessChunkDataEvent to ChunkDataEvent subscribers.
 */
using System.Collections.Generic;

namespace Planet.Service.Network {
    public interface ISingleplayerChunkEventService {
        event System.Action<List<Planet.Tools.Map.Vector2i>> ChunkDataEvent;

        void ProcessChunkDataEvent(List<Planet.Tools.Map.Vector2i> chunkList);
    }
}
