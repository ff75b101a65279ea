/*
 * Moves a flying mob with the base helper's target and rotation state. It steers straight at the
 * target in 3D and skips the block-avoidance steering. The mob stops when it is within 0.5 blocks
 * in all three axes, or when a solid block falls inside its bounding box. Turning in place works
 * as in the base class.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer
{
    public class MoveGhastHelper : MoveEntityHelper
    {
        public MoveGhastHelper(IMob entity)
            : base(entity)
        {
        }

        public override void OnUpdate()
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
                    Quaternion destRot = Quaternion.Euler(Rotation);
                    Quaternion thisRot = Quaternion.Euler(Entity.Rotation);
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

                // The direction includes the height difference, but only the resulting yaw is
                // applied to the entity.
                var destinationRotation = Quaternion.LookRotation((Position - Entity.Position).normalized);
                var thisEntityRotation = Quaternion.Euler(Entity.Rotation);

                var d1 = Position.x - Entity.BoundingBox.center.x;
                var d2 = Position.y - Entity.BoundingBox.center.y;
                var d3 = Position.z - Entity.BoundingBox.center.z;
                // Squared 3D distance to the target, compared with 0.25, which means within 0.5
                // blocks.
                var d4 = d1 * d1 + d3 * d3 + d2 * d2;
                var flag = false;

                // Checks non-empty blocks at whole-number offsets up to the box size on each axis,
                // and sets the flag when any such offset point lies inside the bounding box. A hit
                // only ends the innermost loop, but the flag stays set.
                Vector3 size = Entity.BoundingBox.size;
                for (var k = (int)(-size.x); k <= size.x; ++k)
                {
                    for (var l = (int) (-size.z); l <= size.z; ++l)
                    {
                        for (var i1 = (int) (-size.y); i1 <= size.y; ++i1)
                        {
                            Vector3i v =  Entity.Position3I + new Vector3i(k, i1, l);
                            if (Entity.Map.GetBlockData(v).IsEmpty)
                            {
                                continue;
                            }
                            
                            if (Entity.BoundingBox.Contains(Entity.Position + new Vector3(k, i1, l)))
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                }

                if (d4 < 0.25f | flag)
                {
                    Entity.PathNavigate.ClearPathEntity();
                }
                else
                {
                    Entity.MoveStrafing = Speed;
                }

                if (Quaternion.Angle(thisEntityRotation, destinationRotation) >= 0.1f && !StartMoving)
                {
                    Quaternion next = Quaternion.RotateTowards(thisEntityRotation, destinationRotation, RotationSpeed * Time.deltaTime);
                    var rot = next.eulerAngles.y;
                    Entity.Rotation = new Vector3(0, rot, 0);
                }
                else
                {
                    // Once facing the target, the stored yaw from SetMoveTo is applied once.
                    // Unlike the ground helper, the heading is not steered afterwards.
                    if (!StartMoving)
                    {
                        StartMoving = true;
                        Entity.Rotation = Rotation;
                    }
                }
            }
        }
    }
}
