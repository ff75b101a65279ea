using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    /// <summary>
    /// Blocks that can serve as a stairs, which allows them to be placed facing a certain direction.
    /// The bottom half of an individual stair is always a full cube, while the top half may be either a full cube,
    /// or just a pair for parallel slabs on either the north-south (z) or east-west (x) axis.
    /// They also have a variety of possible shapes:
    /// * "Straight" stairs, where the upper half of the stair is a pair of slabs along the same axis as the base cube;
    /// * "Inner corner" stairs, where the upper half is a pair of slabs along the axis orthogonal to the base cube, such
    ///   that adjacent outer portions of the upper half of the step cover adjacent corners of the lower cube;
    /// * "Outer corner" stairs, where the upper half is a single quarter-unit cube placed above the "inner corner" of
    ///   the base cube.
    /// Additionally, the orientation of the stairs and the relative orientation of outer and inner corner stairs will
    /// change the appearance.
    /// </summary>
    public class StairsBlock : Block
    {
        /// <summary>
        /// Four cuts of the same texture: full, half width, quarter (half by half), and half
        /// height, matching the slab and step parts.
        /// </summary>
        private Rect _texture;
        private Rect _textureScaleX;
        private Rect _textureScaleXY;
        private Rect _textureScaleY;

        public StairsBlock(byte id, BlockMaterial blockMaterial) : base(id, blockMaterial)
        {
            IsCube = false;
            // Stairs do not fill the cell, so they are transparent and pass all light; neighbors
            // keep their faces.
            IsTransparent = true;
            LightOpacity = 0;
            IconLocalYScale = 0.5f;
        }

        /// <summary>
        /// Check if there is another stair block adjacent that forms a corner with this one.
        /// Returns 0 if there is no stair block, if only one of both is inverted or if both face along the same axis;
        /// otherwise 1 or -1 depending on the direction of the other stair block.
        /// </summary>
        /// <param name="selfPosition"></param>
        /// <param name="otherPosition"></param>
        /// <returns></returns>
        public int CheckNeighborBlock(Vector3i selfPosition, Vector3i otherPosition)
        {
            // Only another stair can form a corner; any other neighbor yields 0, meaning a
            // straight stair.
            if (Map.GetBlock(otherPosition.X, otherPosition.Y, otherPosition.Z) is StairsBlock)
            {
                var otherData = Map.GetBlockData(otherPosition.X, otherPosition.Y, otherPosition.Z);
                var otherDirection = GetDirection(otherData.Data);
                var selfData = Map.GetBlockData(selfPosition.X, selfPosition.Y, selfPosition.Z);
                var selfDirection = GetDirection(selfData.Data);
                // Bit 2 of the data marks an upside-down stair; the low two bits hold the facing.
                var isSelfInverted = (selfData.Data & 4) == 4;
                var isOther = (otherData.Data & 4) == 4;
                // An upright and an inverted stair never join into a corner.
                if ((!isSelfInverted && isOther) || (isSelfInverted && !isOther)) return 0;
                switch (selfDirection)
                {
                    case CardinalDirections.North:
                    case CardinalDirections.South:
                        switch (otherDirection)
                        {
                            case CardinalDirections.North:
                            case CardinalDirections.South:
                                return 0;
                            case CardinalDirections.West:
                                return 1;
                            case CardinalDirections.East:
                                return -1;
                        }
                        break;
                    case CardinalDirections.West:
                    case CardinalDirections.East:
                        switch (otherDirection)
                        {
                            case CardinalDirections.South:
                                return -1;
                            case CardinalDirections.North:
                                return 1;
                            case CardinalDirections.East:
                            case CardinalDirections.West:
                                return 0;
                        }
                        break;
                }
            }

            return 0;
        }

        public override UnityEngine.Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            var checkDir1 = new Vector3i();
            var checkDir2 = new Vector3i();
            switch (metadata & 3)
            {
                case 3:
                    checkDir1 = Vector3i.Forward;
                    checkDir2 = Vector3i.Back;
                    break;

                case 1:
                    checkDir1 = Vector3i.Right;
                    checkDir2 = Vector3i.Left;
                    break;

                case 2:
                    checkDir1 = Vector3i.Back;
                    checkDir2 = Vector3i.Forward;
                    break;

                case 0:
                    checkDir1 = Vector3i.Left;
                    checkDir2 = Vector3i.Right;
                    break;
            }

            var internalState = CheckNeighborBlock(position, position + checkDir1);
            var externalState = CheckNeighborBlock(position, position + checkDir2);
            // Two boxes for a straight stair (base slab and step); a corner adds a third. Example:
            // internalState -1 gives 2 + 1 = 3 boxes.
            var boundingBoxes = new UnityEngine.Bounds[2 + MathU.Abs(internalState)];
            // Box index 0 is the base slab, 1 the step, 2 the extra quarter for a corner.
            for (var i = 0; i < boundingBoxes.Length; i++)
                boundingBoxes[i] = GetCollisionBoundingBox(metadata, position.X, position.Y, position.Z, i, externalState,
                    internalState);
            return boundingBoxes;
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // Low two bits map 0 West, 1 East, 2 South, 3 North; the inverted bit is masked off.
            switch (direction & 3)
            {
                case 0:
                    return CardinalDirections.West;
                case 1:
                    return CardinalDirections.East;
                case 2:
                    return CardinalDirections.South;
                case 3:
                    return CardinalDirections.North;
            }

            return CardinalDirections.North;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Sides use the half-height cut because each visible side part is half a block tall.
            switch (face)
            {
                case CubeFace.Top:
                case CubeFace.Bottom:
                    return _texture;
                case CubeFace.Front:
                case CubeFace.Back:
                case CubeFace.Right:
                case CubeFace.Left:
                    return _textureScaleY;
            }

            return _texture;
        }

        /// <summary>
        /// Set direction of the stair block. Placing it from the bottom turns it upside down.
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="cursorPos"></param>
        /// <returns></returns>
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            var result = new BlockMetadata();
            switch (direction)
            {
                // The stored value points away from the placing direction: placing toward East
                // stores 0, which GetDirection reads as West.
                case CardinalDirections.East:
                    result.DataLo = 0;
                    break;
                case CardinalDirections.West:
                    result.DataLo = 1;
                    break;
                case CardinalDirections.South:
                    result.DataLo = 3;
                    break;
                case CardinalDirections.North:
                    result.DataLo = 2;
                    break;
                case CardinalDirections.Bottom:
                    // Placing from below sets the inverted bit; DataLo is still 0 here, so the
                    // stair faces West.
                    result.DataLo |= 4;
                    break;
            }

            return result;
        }

        public virtual Rect GetTopFace(CubeFace face, BlockData blockData, bool isScaleXY = false)
        {
            if (isScaleXY)
                return _textureScaleXY;

            switch (face)
            {
                case CubeFace.Front:
                case CubeFace.Back:
                case CubeFace.Right:
                case CubeFace.Left:
                    return _textureScaleY;
                case CubeFace.Top:
                case CubeFace.Bottom:
                    var direction = blockData.Data & 3;
                    // Top and bottom of the step use the half-width cut for facings 0 and 1 and
                    // the half-height cut for 2 and 3, so the texture follows the step's axis.
                    if (direction != 0 && direction != 1) return _textureScaleY;
                    return _textureScaleX;
            }

            return _textureScaleY;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            // The sub-cube mesh has a fixed vertex count; per-part culling is done by the overload
            // that takes a part index.
            vertexCount = 56;
            return 0;
        }

        /// <summary>
        /// "Parts" of the step (whether it be a slab of the same type as the bottom half, or one of the three types
        /// of upper-half step) are themselves cubes. We cannot directly change the mesh of a masked cube, but we can
        /// largely hide the faces we don't need. <paramref name="part"/> is used to identify the current part specified
        /// by an index value.
        /// </summary>
        /// <param name="blockData"></param>
        /// <param name="worldPos"></param>
        /// <param name="part"></param>
        /// <returns></returns>
        public byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, int part)
        {
            Vector3i checkPos1 = new Vector3i();
            Vector3i checkPos2 = new Vector3i();
            switch (blockData.Data & 3)
            {
                case 0:
                    checkPos1 = Vector3i.Left;
                    checkPos2 = Vector3i.Right;
                    break;
                case 1:
                    checkPos1 = Vector3i.Right;
                    checkPos2 = Vector3i.Left;
                    break;
                case 2:
                    checkPos1 = Vector3i.Back;
                    checkPos2 = Vector3i.Forward;
                    break;
                case 3:
                    checkPos1 = Vector3i.Forward;
                    checkPos2 = Vector3i.Back;
                    break;
            }

            byte result = 0;
            // Inverted stairs swap up and down, so the skipped face index moves from 5 to 4.
            var inverted = (blockData.Data & 4) == 4 ? 1 : 0;
            var internalState = CheckNeighborBlock(worldPos, worldPos + checkPos1);
            var externalState = CheckNeighborBlock(worldPos, worldPos + checkPos2);
            Vector3i localPosition = Chunk.ToLocalPosition(worldPos);
            Vector2i chunkPosition = Chunk.ToChunkPosition(worldPos);
            IChunk chunk = Map.GetChunk(chunkPosition);

            for (int i = 0; i < Vector3i.Directions.Length; ++i)
            {
                byte flag = (byte) (1 << i);
                if ((result & flag) != flag)
                {
                    BlockData neighborData;
                    Vector3i vector = localPosition + Vector3i.Directions[i];
                    // Neighbors inside this 16-wide chunk are read from the chunk directly; others
                    // go through the map, which may cross into another chunk.
                    if (vector.X >= 0 && vector.X < 16 && vector.Y >= 0 && vector.Y < Chunk.SIZE_Y && vector.Z >= 0 &&
                        vector.Z < 16)
                    {
                        neighborData = chunk.GetBlockData(vector.X, vector.Y, vector.Z);
                    }
                    else
                    {
                        Vector3i neighborPos = worldPos + Vector3i.Directions[i];
                        neighborData = Map.GetBlockData(neighborPos.X, neighborPos.Y, neighborPos.Z);
                    }
                    Block block = Map.GetBlock(neighborData.Id);
                    // Id 255 sets bit 7 instead of a face bit, so the caller can tell this
                    // neighbor apart.
                    if (neighborData.Id == 255)
                    {
                        result |= 128;
                    }
                    else
                    {
                        bool isSeeThrough = !neighborData.IsOpaque || block.IsTransparent;
                        // Upper parts skip the face toward the base slab, because that face is
                        // hidden inside the block.
                        if (part > 0 && i == 5 - inverted)
                            continue;

                        bool isHidden = false;
                        if (!isSeeThrough && block is StairsBlock)
                        {
                            // Between stairs, the base slab keeps only its vertical faces and
                            // upper parts drop the face that meets the base.
                            if (part == 0 && i != 4 && i != 5 || part == 0 && i == 5 - inverted || part > 0 && i == 4 + inverted)
                                continue;

                            // Per facing, hides the back face always and the side faces unless a
                            // corner on that side leaves them open; part 2 follows the internal
                            // state, parts 0 and 1 the external state.
                            switch (blockData.Data & 3)
                            {
                                case 0:
                                    isHidden = i == 2 || i == 0 && externalState <= 0 && part < 2 ||
                                               i == 1 && externalState >= 0 && part < 2 ||
                                               i == 0 && internalState <= 0 && part == 2 ||
                                               i == 1 && internalState >= 0 && part == 2;
                                    break;
                                case 1:
                                    isHidden = i == 3 || i == 0 && externalState <= 0 && part < 2 ||
                                               i == 1 && externalState >= 0 && part < 2 ||
                                               i == 0 && internalState <= 0 && part == 2 ||
                                               i == 1 && internalState >= 0 && part == 2;
                                    break;
                                case 2:
                                    isHidden = i == 0 || i == 2 && externalState >= 0 && part < 2 ||
                                               i == 3 && externalState <= 0 && part < 2 ||
                                               i == 2 && internalState >= 0 && part == 2 ||
                                               i == 3 && internalState <= 0 && part == 2;
                                    break;
                                case 3:
                                    isHidden = i == 1 || i == 2 && externalState >= 0 && part < 2 ||
                                               i == 3 && externalState <= 0 && part < 2 ||
                                               i == 2 && internalState >= 0 && part == 2 ||
                                               i == 3 && internalState <= 0 && part == 2;
                                    break;
                            }
                        }
                        else if (!isSeeThrough && part == 2)
                        {
                            // Against a solid non-stair block, the corner quarter hides only the
                            // faces along the stair's axis.
                            switch (blockData.Data & 3)
                            {
                                case 0:
                                case 1:
                                    isHidden = i == 2 || i == 3;
                                    break;
                                case 2:
                                case 3:
                                    isHidden = i == 0 || i == 1;
                                    break;
                            }
                        }

                        if (!isHidden)
                            result |= flag;
                    }
                }
            }

            return result;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateStairsBlockBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _texture = atlasResources.GetBlockTextureRect(TextureName);
            // Each cut is taken from the same atlas rect; Scale halves width, height or both.
            _textureScaleY = atlasResources.GetBlockTextureRect(TextureName).Scale(1f, 0.5f);
            _textureScaleX = atlasResources.GetBlockTextureRect(TextureName).Scale(0.5f, 1f);
            _textureScaleXY = atlasResources.GetBlockTextureRect(TextureName).Scale(0.5f, 0.5f);
        }

        /// <summary>
        /// upperHalf is a part index: 0 base slab, 1 step, 2 corner quarter.
        /// </summary>
        private UnityEngine.Bounds GetCollisionBoundingBox(byte metadata, int x, int y, int z, int upperHalf, int isExternal, int isInternal)
        {
          Vector3 offsetVector = GetOffset(metadata, upperHalf, isExternal, isInternal);
          // GetSize returns an extent, so the offset is added to get the far corner of the box.
          Vector3 sizeVector = GetSize(metadata, upperHalf, isExternal) + offsetVector;
          Vector3 location = new Vector3(x, y, z);
          UnityEngine.Bounds boundingBox = new UnityEngine.Bounds();
          boundingBox.SetMinMax(offsetVector + location, sizeVector + location);
          return boundingBox;
        }

        /// <summary>
        /// Get offset from the position based on metadata
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="upperHalf"></param>
        /// <param name="isExternal"></param>
        /// <param name="isInternal"></param>
        /// <returns></returns>
        private Vector3 GetOffset(byte metaData, int upperHalf, int isExternal, int isInternal)
        {
          // An inverted stair lifts its base slab to the upper half of the cell.
          var num = (metaData & 4) == 4 ? 0.5f : 0.0f;
          if (upperHalf == 0)
            return new Vector3(0.0f, num, 0.0f);
          if (upperHalf == 1)
          {
            switch (metaData & 3)
            {
              case 3:
                // For an outer corner, isExternal +1 moves the step half a block over; -1 gives
                // Max(-0.5, 0) = 0 and leaves it in place.
                return new Vector3(Mathf.Max(0.5f * isExternal, 0.0f), 0.0f, 0.0f);
              case 0:
                return new Vector3(0.5f, 0.0f, Mathf.Max(0.5f * -isExternal, 0.0f));
              case 2:
                return new Vector3(Mathf.Max(0.5f * isExternal, 0.0f), 0.0f, 0.5f);
              case 1:
                return new Vector3(0.0f, 0.0f, Mathf.Max(0.5f * -isExternal, 0.0f));
            }
          }
          else
          {
            if (upperHalf != 2)
              return Vector3.zero;
            switch (metaData & 3)
            {
              case 3:
                return new Vector3(Mathf.Max(0.5f * isInternal, 0.0f), 0.0f, 0.5f);
              case 0:
                return new Vector3(0.0f, 0.0f, Mathf.Max(0.5f * -isInternal, 0.0f));
              case 2:
                return new Vector3(Mathf.Max(0.5f * isInternal, 0.0f), 0.0f, 0.0f);
              case 1:
                return new Vector3(0.5f, 0.0f, Mathf.Max(0.5f * -isInternal, 0.0f));
            }
          }

          return Vector3.zero;
        }

        /// <summary>
        /// Get size of the block bounds based on metadata. The lower part is a half-height slab, the upper part covers
        /// half or a quarter of the block.
        /// </summary>
        /// <param name="metaData"></param>
        /// <param name="upperHalf"></param>
        /// <param name="isExternal"></param>
        /// <returns></returns>
        private Vector3 GetSize(byte metaData, int upperHalf, int isExternal)
        {
          if (upperHalf == 0)
            return new Vector3(1f, 0.5f, 1f);
          // A straight step is half a block deep along its facing axis; with a corner it shrinks
          // to a quarter block.
          if (upperHalf != 2 && isExternal == 0)
            return (metaData & 3) > 1 ? new Vector3(1f, 1f, 0.5f) : new Vector3(0.5f, 1f, 1f);
          return new Vector3(0.5f, 1f, 0.5f);
        }
    }
 }
