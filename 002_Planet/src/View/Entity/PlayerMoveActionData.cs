using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.View.Entity
{
    /// <summary>
    /// Contains all possible parameters that may be related to player move order
    /// </summary>
    public struct PlayerMoveActionData
    {
        /// <summary>
        /// Chunk coordinates
        /// </summary>
        public Vector2i ChunkPosition;

        /// <summary>
        /// Block in chank coordinates
        /// </summary>
        public Vector3 BlockPosition;

        /// <summary>
        /// Yaw value
        /// </summary>
        public byte Yaw;

        /// <summary>
        /// Pitch value
        /// </summary>
        public byte Pitch;

        /// <summary>
        /// Timestamp in current game session when movement was made
        /// </summary>
        public long MoveTimestampMs;

        /// <summary>
        /// Movement to point duration in milliseconds
        /// </summary>
        public int DurationMs;

        /// <summary>
        /// How far player can fall (length)
        /// </summary>
        public float FallHeight;

        /// <summary>
        /// A type of moving
        /// </summary>
        public pMovementType? MovementType;

        /// <summary>
        /// Body contacts data
        /// </summary>
        public short BodyContactsData;
    }
}
