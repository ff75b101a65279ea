/*
 * Moves an entity's bounding box through block geometry for one step and keeps its contact state.
 * MoveEntity scales the requested move for cobweb or slime and keeps a sneaking grounded player
 * from walking off edges. It then clips the move against nearby block boxes one axis at a time, in
 * Y, X, Z order, and tries a step-up when a grounded move is blocked sideways. The result goes
 * back through the owner's ShiftBounds and SetBounds, and NextPosition, the collision and grounded
 * flags and the fall distance are set from it. CalculateFallDistance turns that distance into a
 * call to the owner's Fall on landing. The remaining properties query the map around the owner's
 * current position.
 */
using System.Collections.Generic;
using UnityEngine;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Material = Planet.Model.Map.Block.Material;

namespace Planet.Model.Entity
{
    public class MovingEntityComponent : IMovingEntityComponent
    {
        /// <summary>
        /// Tolerance for the Y-axis clipping and the XZ overlap test; the X and Z clipping use
        /// 1e-06 instead.
        /// </summary>
        private const float Epsilon = 0.0001F;

        private readonly IMap _map;

        private readonly IEntity _owner;
	    
	    private readonly Options.ISetupProtocolSettings _protocolSettings;

        /// <summary>
        /// Fall distance of the last landing, set by CalculateFallDistance or SetLastFallDistance
        /// and cleared when read through LastFallDistanceOneTimeValue.
        /// </summary>
        private float _lastFallDistance;

        public MovingEntityComponent(IEntity owner, IMap map, IToolsService toolsService)
        {
            _owner = owner;
            _map = map;
            // Gravity from these settings is used to detect a grounded move and to compute the
            // slime bounce in MoveEntity.
            _protocolSettings = toolsService.SetupProtocolSettings;
            Motion = Vector3.zero;
        }

        /// <summary>
        /// Only gates the step-up attempt in MoveEntity; the lift itself is read from the owner's
        /// StepHeight.
        /// </summary>
        protected virtual float StepHeight
        {
            get { return _owner.StepHeight; }
        }

        /// <summary>
        /// Downward distance collected while airborne; CalculateFallDistance reports it to the
        /// owner and zeroes it on landing.
        /// </summary>
        public float FallDistance { get; set; }

	    public void SetLastFallDistance(float fallDistance)
	    {
		    _lastFallDistance = fallDistance;
	    }

	    public bool IsCollidedHorizontally { get; private set; }

	    public bool IsCollidedVertically { get; private set; }

	    /// <summary>
	    /// True if any block cell the bounding box covers has Lava or Fire material. Each face is
	    /// pulled in by 0.001 before flooring so that a box edge lying exactly on a block boundary
	    /// does not pull in the neighbouring cell: max.x 5.0 floors from 4.999 to 4, leaving cell 5
	    /// out.
	    /// </summary>
	    public bool IsFlammable
        {
            get
            {
                int x1 = MathU.FloorToInt(_owner.BoundingBox.min.x + 0.001F);
                int y1 = MathU.FloorToInt(_owner.BoundingBox.min.y + 0.001F);
                int z1 = MathU.FloorToInt(_owner.BoundingBox.min.z + 0.001F);
                int x2 = MathU.FloorToInt(_owner.BoundingBox.max.x - 0.001F);
                int y2 = MathU.FloorToInt(_owner.BoundingBox.max.y - 0.001F);
                int z2 = MathU.FloorToInt(_owner.BoundingBox.max.z - 0.001F);
                for (int x = x1; x <= x2; x++)
                    for (int z = z1; z <= z2; z++)
	                {
		                // The chunk is fetched once per column; the loop below walks up it by
		                // moving the local position one block per pass.
		                IChunk chunk = _map.GetChunk(Chunk.ToChunkPosition(x, z));
		                Vector3i localPosition = Chunk.ToLocalPosition(x, y1, z);
		                for (int y = y1; y <= y2; y++)
		                {
			                BlockData blocksData = chunk.GetBlockData(localPosition.X, localPosition.Y, localPosition.Z);
			                Block block = _map.GetBlock((int) blocksData.Id);
			                // Advanced before the null check so the next pass reads the block
			                // above even when this id has no Block.
			                localPosition += Vector3i.Up;
			                if (block != null)
				                if (block.Material == Material.BlockMaterial.Lava || block.Material == Material.BlockMaterial.Fire)
					                return true;
		                }
	                }
                return false;
            }
        }

	    public bool IsGrounded { get; private set; }

	    /// <summary>
	    /// Only the single cell at the owner's integer position is tested, not every cell the box
	    /// covers; the same holds for IsInLava and IsInWater.
	    /// </summary>
	    public bool IsInCobweb
	    {
		    get { return _map.GetBlockMaterial(_owner.Position3I.X, _owner.Position3I.Y, _owner.Position3I.Z)
			    == Material.BlockMaterial.Web; }
	    }

	    public virtual bool IsInLava
        {
            get
            {
                return _map.GetBlockMaterial(
                    _owner.Position3I.X,
                    _owner.Position3I.Y,
                    _owner.Position3I.Z) == Material.BlockMaterial.Lava;
            }
        }

	    public bool IsInWater
        {
            get
            {
                return _map.GetBlockMaterial(
                    _owner.Position3I.X,
                    _owner.Position3I.Y,
                    _owner.Position3I.Z) == Material.BlockMaterial.Water;
            }
        }

		/// <summary>
		/// Compares the sign of Motion on the axis the owner faces: facing North a negative Z
		/// counts as backward, facing East a negative X; any other direction value gives false.
		/// </summary>
		public bool IsMoveBackward
	    {
		    get
		    {
			    CardinalDirections cardinalDirection = CardinalDirectionsExtensions.GetCardinalDirectionByRotation(
				    _owner.Rotation.y);
			    switch (cardinalDirection)
			    {
				    case CardinalDirections.North:
					    return Motion.z < 0;
				    case CardinalDirections.South:
					    return Motion.z > 0;
				    case CardinalDirections.East:
					    return Motion.x < 0;
				    case CardinalDirections.West:
					    return Motion.x > 0;
				    default:
					    return false;
			    }
		    }
	    }

	    /// <summary>
	    /// Reads the block under the owner's position at the height of the bounding box's bottom
	    /// and compares its id with the fixed value 65.
	    /// </summary>
	    public virtual bool IsOnLadder
        {
            get
            {
				int x = MathU.FloorToInt(_owner.Position.x);
				int y = MathU.FloorToInt(_owner.BoundingBox.min.y);
				int z = MathU.FloorToInt(_owner.Position.z);
                BlockData block = _map.GetBlockData(x, y, z);
                return block.Id == 65;
            }
        }

	    /// <summary>
	    /// Reads the block one cell below the bottom of the box, under its centre, and compares its
	    /// id with 165; standing with min.y at 64.0 checks cell 63.
	    /// </summary>
	    public bool IsOnSlimeBlock
	    {
		    get
		    {
			    return _map.GetBlockData(
				    MathU.FloorToInt(_owner.BoundingBox.center.x),
				    MathU.FloorToInt(_owner.BoundingBox.min.y) - 1,
				    MathU.FloorToInt(_owner.BoundingBox.center.z)).Id == 165;
		    }
	    }

	    /// <summary>
	    /// Read-once: returns the stored landing distance and resets it to zero, so a second read
	    /// in a row returns 0.
	    /// </summary>
	    public float LastFallDistanceOneTimeValue
        {
            get
            {
                float endFall = _lastFallDistance;
                _lastFallDistance = 0.0f;
                return endFall;
            }
        }

        /// <summary>
        /// Per-tick velocity kept by the caller; MoveEntity only rewrites its Y after a vertical
        /// collision.
        /// </summary>
        public Vector3 Motion { get; set; }

        /// <summary>
        /// Bottom-centre of the bounding box after the last MoveEntity call; the owner's Position
        /// is not updated here.
        /// </summary>
        public Vector3 NextPosition { get; set; }

        public bool NoClip { get; set; }

        public virtual int SafeDistance { get { return 3; } }

        /// <summary>
        /// Moves the owner's box by as much of moveVector as block collisions allow and updates the
        /// contact flags; only NextPosition is set, not the owner's position.
        /// </summary>
        public void MoveEntity(Vector3 moveVector)
        {
            float deltaX = moveVector.x;
            float deltaY = moveVector.y;
            float deltaZ = moveVector.z;

            // With NoClip the full delta is applied with no collision, flag or fall-distance
            // updates.
            if (NoClip)
            {
                _owner.ShiftBounds(deltaX, deltaY, deltaZ);
                Vector3 pos = NextPosition;
                pos.Set((_owner.BoundingBox.min.x + _owner.BoundingBox.max.x)/ 2.0F, _owner.BoundingBox.min.y,
                    (_owner.BoundingBox.min.z + _owner.BoundingBox.max.z) / 2.0F);
                NextPosition = pos;
                return;
            }
            // Cobweb cuts horizontal movement to a quarter and vertical to a twentieth; a slime
            // block below quarters only the horizontal movement. Cobweb wins when both hold.
            if (IsInCobweb)
            {
                deltaX *= 0.25F;
                deltaY *= 0.05F;
                deltaZ *= 0.25F;
            }
            else if (IsOnSlimeBlock)
            {
                deltaX *= 0.25F;
                deltaZ *= 0.25F;
            }
            // Backups hold the requested move after slowing; every later collision flag compares
            // the clipped deltas against them.
            float deltaXBackup = deltaX;
            float deltaYBackup = deltaY;
            float deltaZBackup = deltaZ;
            // Bounds is a struct, so this is a snapshot of the box before any shift, used as the
            // starting point of the step-up attempt.
            Bounds bbBackup = _owner.BoundingBox;
            IPlayer player = _owner as IPlayer;
            Bounds expandedBoundingBox;
            // Edge guard for a sneaking player on the ground: each horizontal delta shrinks toward
            // zero in 0.05 steps until the box moved by it and one unit down still hits a block.
            // Over a drop, deltaX 0.12 goes 0.07, 0.02, then 0. The backups take the shrunk values
            // so this shrinking does not count as a horizontal collision.
            if (IsGrounded && player != null && player.IsSneaking)
            {
                while (!MathU.Approximately(deltaX, 0.0F, 1e-06F) &&
                       !(_owner.Map.CollidedWithBlocks(_owner.BoundingBox.GetOffsetBoundingBox(deltaX, -1.0F, 0.0F) )))
                {
                    deltaX = AdjustCoordinate(deltaX, 0.05F);
                }
                deltaXBackup = deltaX;
                while (!MathU.Approximately(deltaZ, 0.0F, 1e-06F) && !(_owner.Map.CollidedWithBlocks(_owner.BoundingBox.GetOffsetBoundingBox(0.0F, -1.0F, deltaZ) )))
                {
                    deltaZ = AdjustCoordinate(deltaZ, 0.05F);
                }
                deltaZBackup = deltaZ;
                // Checks the combined diagonal move separately, since each axis alone may have
                // ground below while the corner does not.
                while (!MathU.Approximately(deltaX, 0.0F, 1e-06F) && !MathU.Approximately(deltaZ, 0.0F, 1e-06F) && !(_owner.Map.CollidedWithBlocks(_owner.BoundingBox.GetOffsetBoundingBox( deltaX, -1.0F, deltaZ) )))
                {
                    deltaX = AdjustCoordinate(deltaX, 0.05F);
                    deltaZ = AdjustCoordinate(deltaZ, 0.05F);
                    deltaXBackup = deltaX;
                    deltaZBackup = deltaZ;
                }
            }
            // One list of block boxes is gathered for the whole inflated region and reused for all
            // three axes.
            expandedBoundingBox = _owner.BoundingBox.Inflate(new Vector3(deltaX, deltaY, deltaZ));
            List<Bounds> blocksBoundingBoxes = _owner.Map.GetCollidingBoundingBoxes(
                expandedBoundingBox 
            );
            // Y is clipped and applied before X is clipped, and X before Z, so each axis tests
            // against the box already moved on the earlier axes; changing this order changes which
            // corner collisions stop the entity.
            for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
            {
                deltaY = GetFeasibleStepAlongYAxis(blocksBoundingBoxes[i], _owner.BoundingBox, deltaY);
            }
            _owner.ShiftBounds(0.0F, deltaY, 0.0F);
            for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
            {
                deltaX = GetFeasibleStepAlongXAxis(blocksBoundingBoxes[i], _owner.BoundingBox, deltaX);
            }
            _owner.ShiftBounds(deltaX, 0.0F, 0.0F);
            for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
            {
                deltaZ = GetFeasibleStepAlongZAxis(blocksBoundingBoxes[i], _owner.BoundingBox, deltaZ);
            }
            _owner.ShiftBounds(0.0F, 0.0F, deltaZ);
	        // Counts as grounded for the step-up if already grounded, or if this move requested
	        // exactly one tick of gravity and Y got clipped.
	        bool grounded = IsGrounded
	                        || (!MathU.Approximately(deltaY, deltaYBackup, 1e-06F)
	                            && MathU.Approximately(deltaYBackup, _protocolSettings.GravityAcceleration, 1e-06F));
            // Step-up: when a grounded, non-jumping move is cut short horizontally, retry from the
            // original box lifted by the step height. Keep the better of two lift variants, settle
            // back down, and fall back to the plain result if the step did not move further
            // horizontally.
            if (((player == null || !player.IsJumping) && StepHeight > 0.0F) && grounded)
            {
                if (!MathU.Approximately(deltaX, deltaXBackup, 1e-06F) || !MathU.Approximately(deltaZ, deltaZBackup, 1e-06F))
                {
                    // Clipped result of the plain move and its box, restored at the end if
                    // stepping gains nothing.
                    float deltaXCopy = deltaX;
                    float deltaYCopy = deltaY;
                    float deltaZCopy = deltaZ;
                    deltaX = deltaXBackup;
                    deltaY = _owner.StepHeight;
                    deltaZ = deltaZBackup;
                    Bounds bbBackup2 = _owner.BoundingBox;
                    _owner.SetBounds(bbBackup.min, bbBackup.max);
                    Bounds expandedBoundingBox2 = _owner.BoundingBox.Inflate(
                        new Vector3(deltaXBackup, deltaY, deltaZBackup));
                    blocksBoundingBoxes = _owner.Map.GetCollidingBoundingBoxes(
                        expandedBoundingBox2
                    );
                    // First variant: the lift is clipped against the box widened by the whole
                    // horizontal move, so it rises only as far as the entire path is clear
                    // overhead.
                    Bounds aabb3 = _owner.BoundingBox;
                    Bounds expandToBoundingBox1 = aabb3.Inflate(
                        new Vector3(deltaXBackup, 0.0F, deltaZBackup));
                    float deltaY3 = deltaY;
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaY3 = GetFeasibleStepAlongYAxis(blocksBoundingBoxes[i], expandToBoundingBox1, deltaY3);
                    }
                    aabb3 = aabb3.Offset(0.0F, deltaY3, 0.0F);
                    float deltaX3 = deltaXBackup;
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaX3 = GetFeasibleStepAlongXAxis(blocksBoundingBoxes[i], aabb3, deltaX3);
                    }
                    aabb3 = aabb3.Offset(deltaX3, 0.0F, 0.0F);
                    float deltaZ3 = deltaZBackup;
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaZ3 = GetFeasibleStepAlongZAxis(blocksBoundingBoxes[i], aabb3, deltaZ3);
                    }
                    aabb3 = aabb3.Offset(0.0F, 0.0F, deltaZ3);
                    // Second variant: the lift is clipped against the box where it stands, then
                    // moved horizontally.
                    Bounds aabb4 = _owner.BoundingBox;
                    float deltaY2 = deltaY;
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaY2 = GetFeasibleStepAlongYAxis(blocksBoundingBoxes[i], aabb4, deltaY2);
                    }
                    aabb4 = aabb4.Offset(0.0F, deltaY2, 0.0F);
                    float deltaX2 = deltaXBackup;
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaX2 = GetFeasibleStepAlongXAxis(blocksBoundingBoxes[i], aabb4, deltaX2);
                    }
                    aabb4 = aabb4.Offset(deltaX2, 0.0F, 0.0F);
                    float deltaZ2 = deltaZBackup;
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaZ2 = GetFeasibleStepAlongZAxis(blocksBoundingBoxes[i], aabb4, deltaZ2);
                    }
                    aabb4 = aabb4.Offset(0.0F, 0.0F, deltaZ2);
                    // The variant covering more horizontal distance (squared length in XZ) wins;
                    // deltaY becomes the negative of its lift so the box can be dropped back onto
                    // the step below.
                    if (deltaX3 * deltaX3 + deltaZ3 * deltaZ3 > deltaX2 * deltaX2 + deltaZ2 * deltaZ2)
                    {
                        deltaX = deltaX3;
                        deltaZ = deltaZ3;
                        deltaY = -deltaY3;
                        _owner.SetBounds(aabb3.min, aabb3.max);
                    }
                    else
                    {
                        deltaX = deltaX2;
                        deltaZ = deltaZ2;
                        deltaY = -deltaY2;
                        _owner.SetBounds(aabb4.min, aabb4.max);
                    }
                    // Settles the lifted box down; deltaY ends as this downward settle, not as the
                    // net rise, and that value feeds the vertical flags and fall distance below.
                    for (int i = 0; i < blocksBoundingBoxes.Count; ++i)
                    {
                        deltaY = GetFeasibleStepAlongYAxis(blocksBoundingBoxes[i], _owner.BoundingBox, deltaY);
                    }
                    _owner.ShiftBounds(0.0F, deltaY, 0.0F);
                    // Ties go to the plain move, so stepping is kept only when it travels strictly
                    // further.
                    if (deltaXCopy * deltaXCopy + deltaZCopy * deltaZCopy >= deltaX * deltaX + deltaZ * deltaZ)
                    {
                        deltaX = deltaXCopy;
                        deltaY = deltaYCopy;
                        deltaZ = deltaZCopy;
                        _owner.SetBounds(bbBackup2.min, bbBackup2.max);
                    }
                }
            }
            NextPosition = new Vector3(_owner.BoundingBox.center.x, _owner.BoundingBox.min.y,
                _owner.BoundingBox.center.z);

            // Any axis whose final delta differs from its request by more than 1e-06 counts as a
            // collision.
            IsCollidedHorizontally = !MathU.Approximately(deltaXBackup, deltaX, 1e-06F) || !MathU.Approximately(deltaZBackup, deltaZ, 1e-06F);
            IsCollidedVertically = !MathU.Approximately(deltaYBackup, deltaY, 1e-06F);
            // Grounded only when a downward request was clipped; hitting a ceiling sets
            // IsCollidedVertically but not this.
            bool newIsGrounded = !MathU.Approximately(deltaYBackup, deltaY, 1e-06F)
                                 && deltaYBackup < 0.0F;
            // OnGrounded fires once on the airborne-to-grounded transition, and only for owners
            // with gravity on.
            if (!IsGrounded && newIsGrounded && _owner.IsGravity)
            {
                OnGrounded();
            }
            IsGrounded = newIsGrounded;
            // Runs after IsGrounded is updated so a landing in this call reports the accumulated
            // fall.
            CalculateFallDistance(deltaY, IsInCobweb);
            // After a vertical hit, Y motion is zeroed, except on slime when grounded and not
            // sneaking, where it is flipped and half a gravity tick added: were Motion.y -0.5 and
            // the gravity setting -0.08, the new Y would be 0.46.
            if (IsCollidedVertically)
            {
	            deltaY = IsOnSlimeBlock && (player == null || !player.IsSneaking) && IsGrounded
		            ? -Motion.y + _protocolSettings.GravityAcceleration / 2
		            : 0.0F;
                Motion = new Vector3(Motion.x, deltaY, Motion.z);
            }
        }

        /// <summary>
        /// Gates Y clipping: the first clause needs the X and Z ranges to overlap by more than
        /// Epsilon, so boxes that only touch side by side do not block vertical movement.
        /// </summary>
        private static bool IsOverlappingInXZPlane(Bounds aabb, Bounds otherBoundingBox)
        {
            return (otherBoundingBox.max.x - aabb.min.x > Epsilon && otherBoundingBox.min.x - aabb.max.x < -Epsilon &&
				otherBoundingBox.max.z - aabb.min.z > Epsilon && otherBoundingBox.min.z - aabb.max.z < -Epsilon) ||
				(aabb.min.x - otherBoundingBox.max.x > Epsilon && aabb.max.x - otherBoundingBox.min.x < -Epsilon &&
				aabb.min.z - otherBoundingBox.max.z > Epsilon && aabb.max.z - otherBoundingBox.min.z < -Epsilon);
        }

        /// <summary>
        /// Moves coord by offset toward zero, snapping to zero once inside [-offset, offset): with
        /// offset 0.05, 0.12 gives 0.07 and -0.03 gives 0.
        /// </summary>
        private float AdjustCoordinate(float coord, float offset)
        {
            if (coord < offset && coord >= -offset)
            {
                coord = 0.0F;
            }
            else if (coord > 0.0F)
            {
                coord -= offset;
            }
            else
            {
                coord += offset;
            }
            return coord;
        }

        /// <summary>
        /// On the ground, the final downward step is added, and any positive total is stored as the
        /// last fall, passed to the owner's Fall and cleared. In the air only downward moves add to
        /// it, and in a cobweb the total is clamped to 0..2. Four airborne ticks of -0.5 give 2.0,
        /// and a landing step of -0.3 reports 2.3.
        /// </summary>
        private void CalculateFallDistance(float motionY, bool resetFallDistance)
        {
            if (IsGrounded)
            {
                if (motionY < 0.0F)
                {
                    FallDistance -= motionY;
                }
                if (FallDistance > 0.0F)
                {
                    _lastFallDistance = FallDistance;
                    _owner.Fall(FallDistance);
                    FallDistance = 0.0F;
                }
            }
            else if (motionY < 0.0F)
            {
                FallDistance -= motionY;
                if (resetFallDistance)
                {
                    FallDistance = MathU.Clamp(FallDistance, 0.0F, 2.0F);
                }
            }
        }

        /// <summary>
        /// Shortens a move along X so the entity stops at the obstacle's face. Only obstacles that
        /// overlap the entity in Y and Z and lie ahead in the move's direction cut the step: entity
        /// max.x 4.7, obstacle min.x 5.0 and desired 0.5 give 0.3. Gaps under 1e-06 snap to 0, and
        /// since it runs once per obstacle, each call can only shrink the step further.
        /// </summary>
        private float GetFeasibleStepAlongXAxis(Bounds obstacleBoundingBox, Bounds entityAABB, float desiredStep)
        {
            if (IsOverlappingInZYPlane(obstacleBoundingBox, entityAABB))
            {
                if (desiredStep > 0.0F)
                {
                    if (entityAABB.max.x < obstacleBoundingBox.min.x || MathU.Approximately(entityAABB.max.x - obstacleBoundingBox.min.x, 0.0F, 1e-06F))
                    {
                        float x = obstacleBoundingBox.min.x - entityAABB.max.x;
                        if (x < desiredStep)
                        {
                            desiredStep = MathU.Abs(x) < 1e-06F ? 0.0F : x;
                        }
                    }
                }
                if (desiredStep < 0.0F)
                {
                    if (entityAABB.min.x > obstacleBoundingBox.max.x || MathU.Approximately(entityAABB.min.x - obstacleBoundingBox.max.x, 0.0F, 1e-06F))
                    {
                        float x = obstacleBoundingBox.max.x - entityAABB.min.x;
                        if (x > desiredStep)
                        {
                            desiredStep = MathU.Abs(x) < 1e-06F ? 0.0F : x;
                        }
                    }
                }
            }
            return desiredStep;
        }

        /// <summary>
        /// Y counterpart of GetFeasibleStepAlongXAxis, using Epsilon for touching faces and
        /// snapping; an obstacle top at 64.0 under a box with min.y 64.3 cuts a step of -0.5 to
        /// -0.3.
        /// </summary>
        private float GetFeasibleStepAlongYAxis(Bounds obstacleBoundingBox, Bounds entityAABB, float desiredStep)
        {
            if (IsOverlappingInXZPlane(obstacleBoundingBox, entityAABB))
            {
                if (desiredStep > 0.0F)
                {
                    if (entityAABB.max.y < obstacleBoundingBox.min.y || MathU.Approximately(entityAABB.max.y - obstacleBoundingBox.min.y, 0.0F, Epsilon))
                    {
                        float y = obstacleBoundingBox.min.y - entityAABB.max.y;
                        if (y < desiredStep)
                        {
                            desiredStep = MathU.Abs(y) < Epsilon ? 0.0F : y;
                        }
                    }
                }
                if (desiredStep < 0.0F)
                {
                    if (entityAABB.min.y > obstacleBoundingBox.max.y || MathU.Approximately(entityAABB.min.y - obstacleBoundingBox.max.y, 0.0F, Epsilon))
                    {
                        float y = obstacleBoundingBox.max.y - entityAABB.min.y;
                        if (y > desiredStep)
                        {
                            desiredStep = MathU.Abs(y) < Epsilon ? 0.0F : y;
                        }
                    }
                }
            }
            return desiredStep;
        }

        /// <summary>
        /// Z counterpart of GetFeasibleStepAlongXAxis, gated by overlap in X and Y.
        /// </summary>
        private float GetFeasibleStepAlongZAxis(Bounds aabb, Bounds entityAABB, float desiredStep)
        {
            if (IsOverlappingInXYPlane(aabb, entityAABB))
            {
                if (desiredStep > 0.0F)
                {
                    if (entityAABB.max.z < aabb.min.z || MathU.Approximately(entityAABB.max.z - aabb.min.z, 0.0F, 1e-06F))
                    {
                        float z = aabb.min.z - entityAABB.max.z;
                        if (z < desiredStep)
                        {
                            desiredStep = MathU.Abs(z) < 1e-06F ? 0.0F : z;
                        }
                    }
                }
                if (desiredStep < 0.0F)
                {
                    if (entityAABB.min.z > aabb.max.z || MathU.Approximately(entityAABB.min.z - aabb.max.z, 0.0F, 1e-06F))
                    {
                        float z = aabb.max.z - entityAABB.min.z;
                        if (z > desiredStep)
                        {
                            desiredStep = MathU.Abs(z) < 1e-06F ? 0.0F : z;
                        }
                    }
                }
            }
            return desiredStep;
        }

        /// <summary>
        /// Gates Z clipping; the first clause needs the X and Y ranges to overlap strictly, so
        /// faces that merely touch do not count.
        /// </summary>
        private bool IsOverlappingInXYPlane(Bounds aabb, Bounds otherBoundingBox)
        {
            return (otherBoundingBox.max.x > aabb.min.x && otherBoundingBox.min.x < aabb.max.x &&
				otherBoundingBox.max.y > aabb.min.y && otherBoundingBox.min.y < aabb.max.y) ||
				(aabb.min.x > otherBoundingBox.max.x && aabb.max.x < otherBoundingBox.min.x &&
				aabb.min.y > otherBoundingBox.max.y && aabb.max.y < otherBoundingBox.min.y);
        }

        /// <summary>
        /// Gates X clipping the same way, over the Y and Z ranges.
        /// </summary>
        private bool IsOverlappingInZYPlane(Bounds aabb, Bounds otherBoundingBox)
        {
            return (otherBoundingBox.max.y > aabb.min.y && otherBoundingBox.min.y < aabb.max.y &&
				otherBoundingBox.max.z > aabb.min.z && otherBoundingBox.min.z < aabb.max.z) ||
				(aabb.min.y > otherBoundingBox.max.y && aabb.max.y < otherBoundingBox.min.y &&
				aabb.min.z > otherBoundingBox.max.z && aabb.max.z < otherBoundingBox.min.z);
        }

        private void OnGrounded()
        {
            _owner.ProcessGrounded();
        }
    }
}
