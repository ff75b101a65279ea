/*
 * Turns a mob's yaw toward a target angle and keeps it strafing while it turns, as a per-frame
 * helper. SetRotation or the Speed setter arm it by setting IsUpdate and a tick budget, OnUpdate
 * then steps the rotation each frame, and Stop disarms it. OnUpdate clears MoveStrafing on every
 * call, so the mob moves sideways only on frames where it is still turning or spending leftover
 * ticks.
 */
using Planet.Model.Entity;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer
{
    public class SlimeMoveHelper : IMoveEntityHelper
    {
        /// <summary>
        /// Maximum turn in degrees per second; at 60 fps (deltaTime about 0.0167) a frame turns at
        /// most about 16.7 degrees.
        /// </summary>
        private const int RotationSpeed = 1000;
        
        /// <summary>
        /// Target orientation; only its y component is changed after construction.
        /// </summary>
        private Vector3 _nextRotation;
        private float _speed;
        /// <summary>
        /// Extra frames of strafing after the target angle is reached; it is decremented only when
        /// the angle test fails, because || short-circuits.
        /// </summary>
        private int _ticks;

        protected readonly IMob Entity;
        public bool IsUpdate { get; private set; }

        public SlimeMoveHelper(IMob entity)
        {
            Entity = entity;
            _nextRotation = Entity.Rotation;
        }

        public float NextRotation { get; private set; }

        public float Speed
        {
            get { return _speed; }
            set
            {
                _speed = value;
                IsUpdate = true;
                // Seven extra frames of movement after any speed change, even if the mob is
                // already facing its target.
                _ticks = 7;
            }
        }
        
        public void OnUpdate()
        {
            if (Entity == null) return;
            Entity.MoveStrafing = 0;
            if (IsUpdate)
            {
                Quaternion nextRotation = Quaternion.Euler(_nextRotation);
                Quaternion rotation = Quaternion.Euler(Entity.Rotation);
                // Turning counts as finished once the mob is within 0.1 degrees of the target and
                // the tick budget is used up; the post-decrement lets the budget reach -1 before
                // the else branch runs.
                if (Quaternion.Angle(rotation, nextRotation) >= 0.1f || _ticks-- > 0)
                {
                    Entity.MoveStrafing = Speed;
                    float eulerAngle =
                        Quaternion.RotateTowards(rotation, nextRotation, RotationSpeed * Time.deltaTime).eulerAngles.y;
                    // Only yaw is written back, so any pitch or roll on the entity is dropped
                    // after the first step.
                    Entity.Rotation = new Vector3(0, eulerAngle, 0);
                }
                else
                {
                    IsUpdate = false;
                }
            }
        }

        public void SetMoveTo(float x, float y, float z, float speed)
        {
        }

        public void SetMoveTo(Vector3 destination, float speed)
        {
        }

        public void SetRotation(float angle)
        {
            // A shorter tail of four extra frames than the Speed setter's seven.
            _ticks = 4;
            _nextRotation.y = angle;
            IsUpdate = true;
        }

        public void Stop()
        {
            IsUpdate = false;
        }
    }
}
