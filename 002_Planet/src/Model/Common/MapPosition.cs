/*
 * Holds a world position with pitch (x) and yaw (y), built directly or from a protocol map
 * position, and compares positions while ignoring pitch.
 */
using UnityEngine;

namespace Planet.Model.Common
{
    public struct MapPosition
    {
        public Vector3 WorldPosition;
        public Vector2 Rotation;
        public float Yaw => Rotation.y;
        public float Pitch => Rotation.x;

        public MapPosition(Vector3 worldPosition, Vector3 rotation)
        {
            WorldPosition = worldPosition;
            Rotation = rotation;
        }

        public MapPosition(protocol.pMapPosition mapPosition) : this(
            Map.Chunk.ToWorldPosition(mapPosition),
            new Vector3((float)mapPosition.pitch, (float)mapPosition.yaw))
        {
        }

        /// <summary>
        /// World positions must match exactly, yaw may differ by up to 1e-06, and pitch is not
        /// compared.
        /// </summary>
        public bool EqualsIgnoringPitch(MapPosition other)
        {
            return WorldPosition.Equals(other.WorldPosition) && MathU.Approximately(Rotation.y, other.Rotation.y, 1e-06f);
        }
    }
}
