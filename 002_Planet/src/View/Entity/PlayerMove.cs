/*
 * Holds one player movement step with its block-change flag, fall height and optional movement
 * type. An explicit cast turns it into network action data: the world position is split into chunk
 * and in-chunk block coordinates, and yaw and pitch are packed into bytes.
 */
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.Map;
using protocol;

namespace Planet.View.Entity
{
    /// <summary>
    /// Container for passing around data related to player movement
    /// </summary>
    public struct PlayerMove
    {
        public EntityMove MoveData;
        public bool ChangedBlock;
        /// <summary>
        /// Passed to <see cref="PlayerMoveActionData.FallHeight"/>
        /// </summary>
        public float FallHeight;
        /// <summary>
        /// Passed to <see cref="PlayerMoveActionData.MovementType"/>
        /// </summary>
        public pMovementType? MovementType;
        /// <summary>
        /// Each angle is reduced modulo 360, scaled and rounded before the byte cast. For example,
        /// a yaw of 90 gives 90 × 0.71147174 ≈ 64.03, which is sent as 64. In C#, % keeps a
        /// negative angle negative before the cast.
        /// </summary>
        public static explicit operator PlayerMoveActionData(PlayerMove move)
        {
            return new PlayerMoveActionData
            {
                ChunkPosition = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(move.MoveData.WorldPosition)),
                BlockPosition = Chunk.ToLocalPosition(move.MoveData.WorldPosition),
                Yaw = (byte) UnityEngine.MathU.RoundToInt(0.71147174f * (move.MoveData.Yaw % 360f)),
                Pitch = (byte) UnityEngine.MathU.RoundToInt(0.71147174f * (move.MoveData.Pitch % 360f)),
                MoveTimestampMs = move.MoveData.TimestampMs,
                DurationMs = move.MoveData.DurationMs,
                FallHeight = move.FallHeight,
                MovementType = move.MovementType,
            };
        }
    }
}
