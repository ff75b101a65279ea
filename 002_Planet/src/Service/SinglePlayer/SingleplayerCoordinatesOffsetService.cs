/*
 * The single-player offset service ignores the chunk position, so the offset is always zero; it
 * initialises once, and Reset also zeroes PreviousOffset after the base reset.
 */
using Planet.Service.Map;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer
{
    public class SingleplayerCoordinatesOffsetService: CoordinatesOffsetService
    {
        public override void Initialize(pChunkPosition chunkPosition)
        {
            if (IsInitialized)
            {
                return;
            }
            
            Offset = Vector2i.Zero;
            Reset();
            IsInitialized = true;
        }
        
        public override void Reset()
        {
            base.Reset();
            PreviousOffset = Vector2i.Zero;
        }
    }
}
