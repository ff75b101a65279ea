/*
 * Relays a list of chunk coordinates to ChunkDataEvent subscribers; with no subscribers the call
 * does nothing, and the same list instance is passed on.
 */
using System;
using System.Collections.Generic;
using Planet.Tools.Map;

namespace Planet.Service.Network
{
    public class SingleplayerChunkEventService : ISingleplayerChunkEventService
    {
        public event Action<List<Vector2i>> ChunkDataEvent;

        public void ProcessChunkDataEvent(List<Vector2i> chunkList)
        {
            if(this.ChunkDataEvent != null)
            {
                this.ChunkDataEvent(chunkList);
            }
        }
    }
}
