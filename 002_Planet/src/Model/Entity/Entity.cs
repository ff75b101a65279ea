using System;
using Planet.Model.Map;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Entity
{
    /// <summary>
    /// Base of everything placed in the world. Position is the bottom centre of the bounding box,
    /// which is Width (2 × HalfWidth) wide and Height high. The position the server last reported
    /// is kept apart from the client position.
    /// </summary>
    public abstract class Entity : IEntity
    {
        private Vector3 _position;
        private Vector3 _serverPosition;
        private float? _halfWidth;

        protected Entity(IMap map)
        {
            Map = map;
        }

        public event Action<long> Grounded;

        public Bounds BoundingBox { get; private set; }

        public Vector3 BoundsSize
        {
            get { return new Vector3(HalfWidth * 2f, Height, HalfWidth * 2f); }
        }

        public bool Enabled { get; set; }

        public virtual float ExpandWidthBoundingBox
        {
            get { return 0f; }
        }

        public virtual float Height
        {
            get { return 0f; }
        }

        public virtual float Width
        {
            get { return 0f; }
        }

        /// <summary>
        /// Half the box width; Width / 2 unless a subtype sets its own (a slime sets it from its
        /// size).
        /// </summary>
        protected float HalfWidth
        {
            get { return _halfWidth ?? Width * 0.5f; }
            set { _halfWidth = value; }
        }

        public virtual long Id { get; set; }

        public bool IsGravity { get; set; }

        public IMap Map { get; set; }

        public virtual Vector3 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Vector3i Position3I
        {
            get { return Vector3i.Unity2MapPosition(Position); }
        }

        public Vector3 Rotation { get; set; }

        public Vector2i ServerChunkPosition { get; private set; }

        public Vector3 ServerLocalPosition { get; private set; }

        public Bounds ServerPositionBoundingBox
        {
            get { return new Bounds(_serverPosition + Vector3.up * (Height * 0.5f), BoundsSize); }
        }

        /// <summary>
        /// How high a step the mover climbs without a jump: half a block.
        /// </summary>
        public float StepHeight
        {
            get { return 0.5f; }
        }

        /// <summary>
        /// Called when the entity lands after falling fallBlockCount blocks; damage is up to the
        /// subtypes.
        /// </summary>
        public virtual void Fall(float fallBlockCount)
        {
        }

        public void ProcessGrounded()
        {
            var handler = Grounded;
            if (handler != null)
            {
                handler(Id);
            }
        }

        public void SetBounds(Vector3 min, Vector3 max)
        {
            var bounds = new Bounds();
            bounds.SetMinMax(min, max);
            BoundingBox = bounds;
        }

        public virtual void SetPositionAndBounds(Vector3 position)
        {
            Position = position;
            SetBounds(new Vector3(position.x - HalfWidth, position.y, position.z - HalfWidth),
                new Vector3(position.x + HalfWidth, position.y + Height, position.z + HalfWidth));
        }

        public void SetServerPosition(Vector3 mapPosition)
        {
            _serverPosition = mapPosition;
            ServerChunkPosition = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(mapPosition));
            ServerLocalPosition = Chunk.ToLocalPosition(mapPosition);
        }

        public void SetServerPosition(pMapPosition mapPosition)
        {
            SetServerPosition(Chunk.ToWorldPosition(mapPosition));
        }

        /// <summary>
        /// Moves the box only; the mover takes the new Position from the box afterwards.
        /// </summary>
        public void ShiftBounds(float x, float y, float z)
        {
            var offset = new Vector3(x, y, z);
            SetBounds(BoundingBox.min + offset, BoundingBox.max + offset);
        }
    }
}
