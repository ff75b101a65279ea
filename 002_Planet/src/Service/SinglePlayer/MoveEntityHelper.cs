/*
 * Drives a ground mob toward a target point, or turns it in place, one frame at a time. SetMoveTo
 * stores the target and its facing yaw, and SetRotation stores a yaw for turning in place.
 * OnUpdate, called each frame, then turns the mob and sets its strafing speed. While walking, the
 * heading is bent away from nearby blocks with a specific id, and the path is cleared on arrival.
 * Stop clears the state and halts the entity.
 */
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer
{
    public class MoveEntityHelper : IMoveEntityHelper
    {
        /// <summary>
        /// Degrees per second passed to Quaternion.RotateTowards after scaling by Time.deltaTime.
        /// </summary>
        protected const int RotationSpeed = 1000;

        protected readonly IMob Entity;

        protected bool IsRotationOnly;
        /// <summary>
        /// Target point. At construction it is the mob's feet: the bounding box center in x and z,
        /// and its bottom in y.
        /// </summary>
        protected Vector3 Position;
        protected Vector3 Rotation;
        protected bool StartMoving;

        protected bool IsUpdate { get; set; }

        public MoveEntityHelper(IMob entity)
        {
            Entity = entity;
            Position = new Vector3(Entity.BoundingBox.center.x, Entity.BoundingBox.min.y, Entity.BoundingBox.center.z);
            Rotation = Entity.Rotation;
        }

        public float NextRotation => Rotation.y;

        public float Speed { get; set; }

        /// <summary>
        /// MoveStrafing is reset to 0 every call, so the mob moves only in frames where this method
        /// sets it to Speed again.
        /// </summary>
        public virtual void OnUpdate()
        {
            if (Entity == null)
            {
                return;
            }

            Entity.MoveStrafing = 0;

            if (IsUpdate)
            {
                if (IsRotationOnly)
                {
                    var destRot = Quaternion.Euler(Rotation);
                    var thisRot = Quaternion.Euler(Entity.Rotation);
                    // Turns in place until within 0.1° of the stored yaw. After that the update
                    // ends and the flags clear.
                    if (Quaternion.Angle(thisRot, destRot) >= 0.1f)
                    {
                        Quaternion next = Quaternion.RotateTowards(thisRot, destRot, RotationSpeed * Time.deltaTime);
                        var rot = next.eulerAngles.y;
                        Entity.Rotation = new Vector3(0, rot, 0);
                    }
                    else
                    {
                        IsUpdate = false;
                        IsRotationOnly = false;
                    }
                    return;
                }

                // Heading in the horizontal plane only. The blocks scanned below can bend it.
                var nextvec = (Position - Entity.Position).normalized;
                nextvec.y = 0f;
                Vector3 mobbounds = Entity.BoundingBox.size;
                mobbounds.y = 0f;
                // Scans a square of columns around the mob, reaching out 2 blocks plus the mob's
                // footprint. Each column is checked from one block below the mob's height to one
                // above it. The mob's own column is skipped.
                for (var x = (int)(-(2f + mobbounds.x)); x <= 2f + mobbounds.x; ++x)
                {
                    for (var z = (int)(-(2f + mobbounds.z)); z <= 2f + mobbounds.z; ++z)
                    {
                        var chunk = Entity.Map.GetChunk(Chunk.ToChunkPosition((Entity.Position3I.X + x), (Entity.Position3I.Z + z)));
                        var pos = new Vector3((Entity.Position3I.X + x), (Entity.Position3I.Y - 1), (Entity.Position3I.Z + z));
                        var vector3i = Vector3i.Unity2MapPosition(Chunk.ToLocalPosition(pos));

                        for (var i = -1; i <= 1; ++i)
                        {
                            if (x == 0 && z == 0)
                            {
                                break;
                            }
                            var blockdata = chunk.GetBlockData(vector3i);
                            // Advances one block up after the read, so the three passes read
                            // heights Y-1, Y and Y+1.
                            vector3i += Vector3i.Up;
                            if (blockdata.Id == 81)
                            {
                                pos += new Vector3(0.5f, 0, 0.5f);
                                var vec = Entity.Position - pos;
                                // When the block lies within 5° of straight ahead, the push is
                                // taken from a circle-intersection point instead of the block
                                // center, so the mob sidesteps rather than backs off.
                                if (Vector3.Angle(-vec.normalized, nextvec) <= 5) // По своей оси
                                {
                                    Vector3 testpos = Entity.Position - vec / 2;
                                    Vector3 p1, p2;
                                    MathU.CircleToCircleIntersection(pos, 0.5f, testpos, vec.magnitude / 2, out p1, out p2);
                                    vec = Entity.Position - p1;
                                }

                                vec.y = 0;

                                // Сила
                                nextvec = (nextvec + vec.normalized * MathU
                                    .Clamp01((2f + mobbounds.magnitude - vec.magnitude) / (1.4f + mobbounds.magnitude)))
                                    .normalized;
                                break;
                            }
                        }
                    }
                }
                var destinationRotation = Quaternion.LookRotation(nextvec);
                var thisEntityRotation = Quaternion.Euler(Entity.Rotation);

                var d1 = Position.x - Entity.BoundingBox.center.x;
                float d3 = Position.z - Entity.BoundingBox.center.z;

                // Arrival is reached within 0.5 blocks horizontally (0.25 squared), and the path
                // is then cleared. Otherwise the mob walks at Speed.
                if (d1 * d1 + d3 * d3 < 0.25f)
                {
                    Entity.PathNavigate.ClearPathEntity();
                }
                else
                {
                    Entity.MoveStrafing = Speed;
                }

                // The mob first turns on the spot. Once it is facing the target, StartMoving is set
                // and the heading keeps following the steered direction while it walks.
                if (Quaternion.Angle(thisEntityRotation, destinationRotation) >= 0.1f && !StartMoving)
                {
                    Quaternion next = Quaternion.RotateTowards(thisEntityRotation, destinationRotation, RotationSpeed * Time.deltaTime);
                    var rot = next.eulerAngles.y;
                    Entity.Rotation = new Vector3(0, rot, 0);
                }
                else
                {
                    StartMoving = true;
                    Quaternion next = Quaternion.RotateTowards(thisEntityRotation, destinationRotation, RotationSpeed * Time.deltaTime);
                    Entity.Rotation = new Vector3(0, next.eulerAngles.y, 0);
                }
            }
        }

        /// <summary>
        /// Targets are measured from the mob's feet. StartMoving is reset so the mob first turns on
        /// the spot before walking.
        /// </summary>
        public void SetMoveTo(float x, float y, float z, float speed)
        {
            if (Entity == null)
            {
                return;
            }

            IsRotationOnly = false;
            Position.Set(x, y, z);
            Rotation = new Vector3(0,
                Quaternion.LookRotation(Position - new Vector3(Entity.BoundingBox.center.x, Entity.BoundingBox.min.y, Entity.BoundingBox.center.z))
                .eulerAngles.y, 0);
            StartMoving = false;
            Speed = speed;
            IsUpdate = true;
        }

        public void SetMoveTo(Vector3 destination, float speed)
        {
            SetMoveTo(destination.x, destination.y, destination.z, speed);
        }

        /// <summary>
        /// Only the yaw is changed. The next OnUpdate calls turn the mob in place until it matches.
        /// </summary>
        public void SetRotation(float angle)
        {
            Rotation.y = angle;
            IsUpdate = true;
            IsRotationOnly = true;
        }

        /// <summary>
        /// Also ends any rotation in progress before halting the entity.
        /// </summary>
        public void Stop()
        {
            IsRotationOnly = false;
            IsUpdate = false;
            Entity.Stop();
        }
    }
}
