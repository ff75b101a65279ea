/*
 * One movement step of a networked entity: a target position and rotation, plus the timing used to
 * move toward it. The constructors convert protocol positions into world space and clamp the
 * timestamp to server time. UpdateTiming must then run when the move is received, because it fills
 * StartMs and EndMs. Calling SetInstant before that makes the move finish at once.
 */
using System;
using Planet.Model.Common;
using Planet.Model.Map;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Network.Multiplayer
{
    public struct EntityMove
    {
        public long TimestampMs;
        public int DurationMs;
        public MapPosition MapPosition;
        public Vector3 WorldPosition { get { return MapPosition.WorldPosition; } }
        public Vector2 Rotation { get { return MapPosition.Rotation; } }
        public float Pitch { get { return MapPosition.Pitch; } }
        public float Yaw { get { return MapPosition.Yaw; } }

        public long StartMs, EndMs;
        public bool IsInstant { get; private set; }

        /// <summary>
        /// Converts the protocol position to world space through Chunk, and packs its pitch and yaw
        /// into the x and y of the rotation vector.
        /// </summary>
        public EntityMove(long moveTimestampMs, int durationMs, pMapPosition targetPosition) :
            this(Chunk.ToWorldPosition(targetPosition), new Vector3((float)targetPosition.pitch, (float)targetPosition.yaw), moveTimestampMs, durationMs)
        {
        }

        public EntityMove(long moveTimestampMs, pMapPosition mapPosition) : this(moveTimestampMs, 0, mapPosition)
        {
            
        }

        public EntityMove(pMapPosition mapPosition) : this(0, 0, mapPosition)
        {

        }

        public EntityMove(Vector3 worldPosition, Vector3 rotation, long timestampMs, int durationMs)
        {
            // -- Adjust timestamp to never go into the future (to workaround initial state, maybe guest's clock is faulty
            long now = ToolsService.GetTimeController().ServerTimeMilliseconds;
            // For example, a timestamp of 5000 with a server time of 4800 is stored as 4800.
            TimestampMs = Math.Min(timestampMs, now);

            DurationMs = durationMs;
            MapPosition = new Common.MapPosition(worldPosition, rotation);

            IsInstant = false;

            // -- Calculated upon reception --
            StartMs = 0;
            EndMs = 0;
        }

        public EntityMove(Vector3 worldPosition, Vector3 rotation) : this(worldPosition, rotation, 0, 0)
        {

        }

        /// <summary>
        /// Compares position and rotation exactly and ignores timing, so two moves to the same spot
        /// with different timestamps count as equal.
        /// </summary>
        public bool EqualsTo(EntityMove other)
        {
            return WorldPosition == other.WorldPosition && Rotation == other.Rotation;
        }

        /// <summary>
        /// Returns the modified struct so the flag can be set inline on a freshly built move.
        /// </summary>
        public EntityMove SetInstant(bool isInstant)
        {
            IsInstant = isInstant;
            return this;
        }

        public void UpdateTiming(long now, int defaultDuration, float acceleration)
        {
            StartMs = now;

            if (IsInstant)
            {
                EndMs = now;
                return;
            }

            // Example: DurationMs 0, default 200, acceleration 1.5 and now 1000 give DurationMs
            // 200 and EndMs 1300. The stored duration itself is not scaled, and the scaled product
            // is truncated to an int.
            DurationMs = DurationMs < 1 ? defaultDuration : DurationMs;
            EndMs = now + (int)(DurationMs * acceleration);
        }
    }
}
