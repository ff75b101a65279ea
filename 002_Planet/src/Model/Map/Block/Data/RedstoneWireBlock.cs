/*
 * Redstone wire is a flat, non-colliding block whose shape, texture and power output come from the
 * wires and power sources around it. CheckNeighborBlocks builds an 8-bit connection mask with two
 * bits per horizontal direction: the even bit means connected and the odd bit means the wire
 * climbs upward. GetFace, GetVisibleFaces, GetSelectedBoundingBox and GetWeakPower all read this
 * mask. The stored block metadata holds the signal strength instead, and GetColor,
 * GetParticleProperty and GetWeakPower read that. RegisterTexture must run before GetFace, and
 * InitBuilder supplies the vertices the mesh uses.
 */
namespace Planet.Model.Map.Block.Data
{
    using Builder;
    using Atlas;
    using Enums;
    using Service.Map;
    using Particles;
    using Tools;
    using Tools.Map;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Model of redstone block.
    /// </summary>
    public class RedstoneWireBlock : Block
    {
        // Cross visual model
        private Rect _crossTexture;

        // Line visual model
        private Rect _lineTexture;

        // Visual shape size
        private static readonly Vector3 Size = new Vector3(0.625f, 0.0625f, 0.625f);

        /// <summary>
        /// Besides the shape flags, CanProvidePower makes a neighbouring wire at the same level
        /// count as a power source in IsConnectedToSourcePower.
        /// </summary>
        public RedstoneWireBlock(byte id, Model.Map.Block.Material.BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
            CanProvidePower = true;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The support is the block under the cell the wire would occupy: hitPosition moved one
            // step out of the clicked side, then one step down. It must exist and be fully opaque
            // or have id 89, and the base checks must pass. An empty cell below returns false.
            var newPos = hitPosition + (Vector3i) side + Vector3i.Down;
            var block = Map.GetBlock(newPos.X, newPos.Y, newPos.Z);
            if (block != null)
            {
                return (block.IsFullyOpaque || block.Id == 89) && base.CanBePlaced(side, hitPosition);
            }
            return false;
        }

        /// <summary>
        /// Gets connection data for blocks around.
        /// </summary>
        /// <param name="position"> 
        /// Block coordinates.
        /// </param>
        /// <returns>
        /// Metadata for neighbour blocks.
        /// </returns>
        public byte CheckNeighborBlocks(Vector3i position)
        {
            byte metadata = 0;

            // y runs -1, 0, 1, so wires one level down, at the same level and one level up are all
            // probed.
            for (var y = -1; y < 2; y++)
            {
                for (var i = 0; i < Vector3i.HorizontalDirections.Length; i++)
                {
                    if (IsConnectedTo(position, Vector3i.HorizontalDirections[i] + Vector3i.Up * y))
                    {
                        // Direction index i owns bits 2i and 2i+1. Any connection sets bit 2i.
                        // Mathf.Max(0, y) is 1 only for y = 1, so a connection one level up also
                        // sets bit 2i+1. Example: i = 1 with y = 1 gives 0b0100 | 0b1000 = 0b1100,
                        // while y = -1 gives only 0b0100.
                        metadata |= (byte) ((1 << i*2) | (1 << ((i*2) + Mathf.Max(0, y))));
                    }
                }
            }
            return metadata;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // An empty array means entities pass through the wire.
            return new Bounds[0];
        }

        public override Color GetColor(byte metaData)
        {
            // Only the low four bits, strength 0 to 15, choose the color.
            return BlockColors.GetRedstoneWireColor(metaData & 0x0F);
        }

        /// <summary>
        /// Gets the position of a crash (damage particle) texture.
        /// </summary>
        /// <param name="metaData">
        /// Block additional value.
        /// </param>
        /// <returns>
        /// Texture position.
        /// </returns>
        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            // 85 is 0b01010101, all four even connection bits set, so GetFace returns the
            // untrimmed cross. That rect is offset by (10, 10) before its position is taken.
            return GetFace(CubeFace.Top, CardinalDirections.North, 85) // Cross
                .Translate(10f, 10f)
                .position;
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // The wire has no facing. Its shape comes from its neighbours.
            return CardinalDirections.None;
        }

        /// <summary>
        /// Gets visual texture.
        /// </summary>
        /// <param name="face">
        /// Block face.
        /// </param>
        /// <param name="dir"> 
        /// Block axis.
        /// </param> 
        /// <param name="metadata">
        /// Additional block value.
        /// </param>
        /// <returns>
        /// Texture position.
        /// </returns>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            if (face == CubeFace.Top)
            {
                // A straight run, meaning only north/south or only east/west bits with climbing
                // bits ignored, uses the narrowed and shifted line texture.
                if (IsConnectedToNorthSouth(metadata) || IsConnectedToEastWest(metadata))
                {
                    // Return line texture on z and x axes
                    return _lineTexture.Scale(0.625f, 1).Translate(6f, 0f);
                }
                // Otherwise the cross is trimmed on each side without a connection. A missing
                // north (bit 1) or south (bit 4) connection shrinks the height to 0.8125, and the
                // south case also shifts it by 6. A missing east (0x10) or west (0x40) connection
                // does the same horizontally. With all four connected, the full cross is returned.
                var face1 = _crossTexture;

                if ((metadata & 1) != 1)
                {
                    face1 = face1.Scale(1, 0.8125f);
                }

                if ((metadata & 0b100) != 0b100)
                {
                    face1 = face1.Scale(1, 0.8125f).Translate(0, 6);
                }

                if ((metadata & 0x10) != 0x10)
                {
                    face1 = face1.Scale(0.8125f, 1);
                }

                if ((metadata & 0x40) != 0x40)
                {
                    face1 = face1.Scale(0.8125f, 1).Translate(6, 0);
                }
                return face1;
            }
            # region Lines
            // A side face shows the vertical line only when the wire climbs that way, so both bits
            // of the pair must be set: Front for north (0b11), Back for south (0b1100), Right for
            // east (0b110000), Left for west (0b11000000). Otherwise the face is Rect.zero.
            if (face == CubeFace.Front)
            {
                if ((metadata & 0b0011) != 0b0011)
                {
                    return Rect.zero;
                }
                return _lineTexture;
            }

            if (face == CubeFace.Back)
            {
                if ((metadata & 0b1100) != 0b1100)
                {
                    return Rect.zero;
                }
                return _lineTexture;
            }

            if (face == CubeFace.Right)
            {
                if ((metadata & 0b110000) != 0b110000)
                {
                    return Rect.zero;
                }
                return _lineTexture;
            }

            if (face == CubeFace.Left)
            {
                if ((metadata & 0b11000000) != 0b11000000)
                {
                    return Rect.zero;
                }
                return _lineTexture;
            }
            # endregion
            // The bottom face and any other face are never textured.
            return Rect.zero;
        }

        /// <summary>
        /// Gets block particle property.
        /// </summary>
        /// <param name="pos">
        /// Block coordinates.
        /// </param>
        /// <returns>
        /// Particle model.
        /// </returns>
        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            var metadata = Map.GetBlockData(pos).Metadata;
            // Unpowered wire, with a strength nibble of 0, returns null and emits no particles.
            if ((metadata & 0x0F) == 0)
            {
                return null;
            }
            // The particle sits Size.y - 0.5 above pos.Y; for example, pos.Y = 10 gives 9.5625.
            return new ParticleProperty(
                new Vector3(pos.X, pos.Y + Size.y - 0.5f, pos.Z),
                ParticleType.RedstoneWire, GetColor(metadata));
        }

        public override int GetRedstoneStrength(byte metadata = 0)
        {
            // The whole metadata byte is returned as strength, unmasked, while GetColor masks it
            // to 0x0F.
            return metadata;
        }

        /// <summary>
        /// Gets field of selected/destroyed block.
        /// </summary>
        /// <param name="position">
        /// Block coordinates.
        /// </param>
        /// <param name="metadata">
        /// Additional block value. Unused in current execution.
        /// </param>
        /// <returns>
        /// Block volume.
        /// </returns>
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // The metadata argument is ignored and connections are recomputed from the map.
            // Example: with no connections, the offset is (0.1875, 0, 0.1875) and the size is
            // (0.625, 0.0625, 0.625), giving a centred square from 0.1875 to 0.8125 on x and z.
            var connectedBlocks = CheckNeighborBlocks(position);
            var offset = GetOffset(connectedBlocks);
            var end = offset + GetSize(connectedBlocks);
            return new Bounds {min = offset + (Vector3) position, max = end + (Vector3) position};
        }

        public override int GetStrongPower(Vector3i position, CardinalDirections direction)
        {
            // Strong power always equals weak power.
            return GetWeakPower(position, direction);
        }

        /// <summary>
        /// Changes metadata on block visibility status.
        /// </summary>
        /// <param name="blockData">
        /// Block property model.
        /// </param>
        /// <param name="worldPos">
        /// Block position.
        /// </param>
        /// <param name="vertexCount">
        /// Count of visible vertices.
        /// </param>
        /// <param name="initResult">
        /// Init value.
        /// </param>
        /// <returns>
        /// Visual state value.
        /// </returns>
        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            // Return a horizontal representation
            vertexCount = 4;
            // The result uses a different layout from the connection mask. 0x10 is always set on
            // top of initResult. Bits 1, 2, 4 and 8 mark climbing north, south, east and west, and
            // each adds a 4-vertex quad. Example: climbing north and east (mask 0b110011) gives
            // 0x15 and 12 vertices.
            var result = initResult | 0x10;
            var blockData1 = CheckNeighborBlocks(worldPos);
            if ((blockData1 & 0b11) == 0b11)
            {
                result |= 1;
                vertexCount += 4;
            }
            if ((blockData1 & 0b1100) == 0b1100)
            {
                result |= 2;
                vertexCount += 4;
            }
            if ((blockData1 & 0b110000) == 0b110000)
            {
                result |= 4;
                vertexCount += 4;
            }
            if ((blockData1 & 0b11000000) == 0b11000000)
            {
                result |= 8;
                vertexCount += 4;
            }
            return (byte) result;
        }

        public override int GetWeakPower(Vector3i position, CardinalDirections direction)
        {
            // Strength is read from this wire's own stored metadata.
            var metadata = GetRedstoneStrength(Map.GetBlockData(position).Metadata);
            if (metadata == 0)
            {
                return 0;
            }
            // The full strength is given upward.
            if (direction == CardinalDirections.Top)
            {
                return metadata;
            }
            var connectedBlocks = CheckNeighborBlocks(position);
            // A wire with no connections powers every horizontal side.
            if (direction.IsHorizontal() && connectedBlocks == 0)
            {
                return metadata;
            }
            // Otherwise power goes only along a connected direction, and only when neither
            // direction.Perpendicular() nor direction.Inverse().Perpendicular() is connected.
            // Bottom and other non-horizontal directions hit the static IsConnectedTo default and
            // get 0.
            if (IsConnectedTo(direction, connectedBlocks) &&
                !IsConnectedTo(direction.Perpendicular(), connectedBlocks) &&
                !IsConnectedTo(direction.Inverse().Perpendicular(), connectedBlocks))
            {
                return metadata;
            }
            return 0;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateRedstoneWireBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public bool IsConnectedToEastWest(int metadata)
        {
            // Clearing the odd climbing bits means the result is true only when east (0x10) and/or
            // west (0x40) remain and no north or south bit is set. Example: 0b00110000 (east,
            // climbing) masks to 0b00010000, which is true.
            metadata &= ~0b10101010;
            return metadata == 0b01010000 || metadata == 0b00010000 || metadata == 0b01000000;
        }

        public bool IsConnectedToNorthSouth(int metadata)
        {
            // This is the same test for north (bit 0) and south (bit 2): any east or west bit
            // makes it false.
            metadata &= ~0b10101010;
            return metadata == 0b00000101 || metadata == 0b00000001 || metadata == 0b00000100;
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
            // Only a notification with direction Up matters. When position now holds no block, the
            // wire at position + direction is broken.
            if (direction == Vector3i.Up && Map.GetBlock(position) == null)
            {
                BreakBlock(blockProcessService, position + direction);
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Both rects must be set before GetFace runs, otherwise it works from default rects.
            _crossTexture = atlasResources.GetBlockTextureRect("redstone_wire_cross");
            _lineTexture = atlasResources.GetBlockTextureRect("redstone_wire_line");
        }

        private Vector3 GetOffset(byte metadata)
        {
            var offset = Vector3.zero;
            // Clear y offset -- it's irrelevant
            var horizontal = metadata & ~0b10101010;

            // A side with no connection is pulled in by 0.1875. A single straight connection
            // (north-only mask 1, east-only mask 0x10) keeps that axis at 0 so the strip spans the
            // cell. Example: a north-only wire gives the offset (0.1875, 0, 0).
            if ((horizontal & 0b0100) != 0b0100 && horizontal != 0b0001)
            {
                offset += Vector3.forward * 0.1875f;
            }
            if ((horizontal & 0b01000000) != 0b01000000 && horizontal != 0b00010000)
            {
                offset += Vector3.right * 0.1875f;
            }
            return offset;
        }

        private Vector3 GetSize(byte metadata)
        {
            var size = Size;
            // Clear y offset -- it's irrelevant
            var horizontal = metadata & ~0b10101010;
            // Straight runs span the whole cell on their axis (0.625 + 0.375 = 1). Otherwise each
            // connected side extends its axis by 0.1875. Example: north and east (0b10001) gives
            // the size (0.8125, 0.0625, 0.8125), and with the offset (0.1875, 0, 0.1875) the box
            // reaches 1.0 on z and x.
            if (IsConnectedToNorthSouth(horizontal))
            {
                return size + Vector3.forward*0.375f;
            }
            if (IsConnectedToEastWest(horizontal))
            {
                return size + Vector3.right*0.375f;
            }
            if ((horizontal & 0b0001) == 0b0001)
            {
                size += Vector3.forward * 0.1875f;
            }
            if ((horizontal & 0b0100) == 0b0100)
            {
                size += Vector3.forward * 0.1875f;
            }
            if ((horizontal & 0b00010000) == 0b00010000)
            {
                size += Vector3.right * 0.1875f;
            }
            if ((horizontal & 0b01000000) == 0b01000000)
            {
                size += Vector3.right * 0.1875f;
            }
            return size;
        }

        /// <summary>
        /// Verifies binary strings.
        /// </summary>
        /// <param name="direction">
        /// Axis direction.
        /// </param>
        /// <param name="metadata">
        /// Additional value.
        /// </param>
        private static bool IsConnectedTo(CardinalDirections direction, byte metadata)
        {
            // Only the even bits are tested: north is bit 0, south bit 2, east bit 4 and west bit
            // 6. Climbing bits are ignored, and non-horizontal directions return false.
            switch (direction)
            {
                case CardinalDirections.East:
                    return (metadata & 0b00010000) != 0;
                case CardinalDirections.West:
                    return (metadata & 0b01000000) != 0;
                case CardinalDirections.North:
                    return (metadata & 0b00000001) != 0;
                case CardinalDirections.South:
                    return (metadata & 0b00000100) != 0;
                default:
                    return false;
            }
        }

        private bool IsConnectedTo(Vector3i position, Vector3i direction)
        {
            var blockData = Map.GetBlockData(position + direction);
            bool isNotOccluding;
            // For a downward probe, the cell above the target, level with this wire, must be
            // transparent. For an upward probe, the cell above this wire must be transparent.
            // Level probes have no such condition.
            if (direction.Y < 0)
            {
                // We're at top, only return true if we actually can extend along lower dimension
                isNotOccluding = Map.GetBlockData(position + direction + Vector3i.Up).IsTransparent;
            }
            else if (direction.Y > 0)
            {
                // We're at bottom, only return true if we actually can extend along upper dimension
                isNotOccluding = Map.GetBlockData(position + Vector3i.Up).IsTransparent;
            }
            else
            {
                isNotOccluding = true;
            }

            // A block with this id connects only when it is not occluded. A power-providing block
            // connects regardless.
            return (blockData.Id == Id && isNotOccluding) || IsConnectedToSourcePower(position, direction);
        }

        private bool IsConnectedToSourcePower(Vector3i position, Vector3i direction)
        {
            var block = Map.GetBlock(position + direction);
            // Only level neighbours count, and a missing block gives false.
            return direction.Y == 0 && block != null && block.CanProvidePower;
        }
    }
}
