namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Builder;
    using Enums;
    using Material;
    using Service.Map;
    using Tools;
    using Tools.Map;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Model of snow block.
    /// </summary>
    public class SnowPlateBlock : Block
    {
        // Possible height
        private const float MinHeight = 0.125f;

        // Visual shape
        private Rect _texture;

        public SnowPlateBlock(byte id, BlockMaterial material) : base(id, material)
        {
            // The icon shows a single layer.
            IconLocalYScale = MinHeight;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            var @switch = hitPosition + (Vector3i) side + Vector3i.Down;

            // The height read here only matters when the block below is also a snow plate; 7 is a
            // full block.
            var height = Map.GetBlockData(@switch).Metadata;
            var block = Map.GetBlock(@switch);
            // The support must exist, must not have id 79 or 174, and must be leaves, a full snow
            // plate, or an opaque block that blocks movement.
            return !ReferenceEquals(block, null) && block.Id != 79 && block.Id != 174 &&
                   (ReferenceEquals(block.Material, BlockMaterial.Leaves) ||
                    (block.Id == Id && height == 7) ||
                    (block.IsFullyOpaque && block.Material.BlocksMovement));
        }

        /// <summary>
        /// Gets an array of bounds this block can collide with. Currently, all implementations
        /// return a single bounds element.
        /// </summary>
        /// <param name="position">
        /// Block position.
        /// </param>
        /// <param name="metadata">
        /// Block auxiliary value.
        /// </param>
        /// <returns>
        /// Array of collision bounds.
        /// </returns>
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            var bounds = new Bounds();
            bounds.SetMinMax(Vector3.zero + (Vector3) position,
                new Vector3(1, MinHeight*metadata, 1) + (Vector3) position);
            return new[] {bounds};
        }

        /// <summary>
        /// Gets visual texture.
        /// </summary>
        /// <param name="face">
        /// Block face.
        /// </param>
        /// <param name="dir">
        /// Block direction.
        /// </param>
        /// <param name="metadata">
        /// Additional block value.
        /// </param>
        /// <returns>
        /// Texture position.
        /// </returns>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Top, bottom and full plates use the whole texture; sides are cut to the plate
            // height.
            if (face == CubeFace.Top || face == CubeFace.Bottom || metadata == 7)
            {
                return _texture;
            }

            return _texture.Scale(1, GetHeight(metadata));
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            var metadata = new BlockMetadata();
            var position = cursorPos + (Vector3i) direction;

            var block = Map.GetBlockData(position);
            if (block.Id == Id)
            {
                // Placing onto an existing plate adds a layer, capped at 7.
                metadata.DataLo = (byte) Mathf.Min(block.Metadata + 1, 7);
            }

            return metadata;
        }

        /// <summary>
        /// Gets field of selected/destroyed block.
        /// </summary>
        /// <param name="position">
        /// Block coordinates.
        /// </param>
        /// <param name="metadata">
        /// Additional block value.
        /// </param>
        /// <returns>
        /// Block volume.
        /// </returns>
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bounds = new Bounds();
            bounds.SetMinMax(Vector3.zero + (Vector3) position,
                new Vector3(1f, GetHeight(metadata), 1) + (Vector3) position);
            return bounds;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            var blockMetaData = initResult;
            var localPos = Chunk.ToLocalPosition(worldPos);
            var chunkPos = Chunk.ToChunkPosition(worldPos);
            var chunk = Map.GetChunk(chunkPos);
            vertexCount = 0;
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var bit = (byte) (1 << i);
                if ((blockMetaData & bit) == bit)
                {
                    continue;
                }

                BlockData neighborEntityBlockData;
                {
                    var neighborPosition = localPos + Vector3i.Directions[i];
                    if (neighborPosition.X >= 0 &&
                        neighborPosition.X < 16 &&
                        neighborPosition.Y >= 0 &&
                        neighborPosition.Y < Chunk.SIZE_Y &&
                        neighborPosition.Z >= 0 &&
                        neighborPosition.Z < 16)
                    {
                        neighborEntityBlockData =
                            chunk.GetBlockData(neighborPosition.X, neighborPosition.Y, neighborPosition.Z);
                    }
                    else
                    {
                        var worldNeighborPosition = worldPos + Vector3i.Directions[i];
                        neighborEntityBlockData = Map.GetBlockData(worldNeighborPosition.X, worldNeighborPosition.Y, worldNeighborPosition.Z);
                    }
                }


                if (neighborEntityBlockData.Id == 255) // undefined
                {
                    continue;
                }

                if (((!neighborEntityBlockData.IsOpaque || neighborEntityBlockData.IsTransparent) &&
                     neighborEntityBlockData.Id != blockData.Id) ||
                    (Vector3i.Directions[i] == Vector3i.Up && blockData.Metadata != 7) ||
                    (neighborEntityBlockData.Id == Id && neighborEntityBlockData.Metadata < blockData.Metadata))
                {
                    blockMetaData |= bit;
                    vertexCount += 4;
                }
            }

            return blockMetaData;
        }

        /// <summary>
        /// Gets new block builder.
        /// </summary>
        /// <param name="blockBuilderFactory">
        /// Factory of block builder.
        /// </param>
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateSnowPlateBuilder();
            Vertices = BlockBuilder.Bounds2Vertices(new Vector3(1f, GetHeight(0), 1f));
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        public override bool IsReplaceable(byte metadata)
        {
            // Only a single-layer plate can be replaced.
            return metadata == 0;
        }

        /// <summary>
        /// Indicates that there is a change in neighbour block.
        /// </summary>
        /// <param name="blockProcessService">
        /// Block processing service.
        /// </param>
        /// <param name="position">
        /// Target block.
        /// </param>
        /// <param name="direction">
        /// Direction of block in the direction of the change.
        /// </param>
        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
            if (direction != Vector3i.Up)
            {
                return; // Only a change of the block below matters
            }

            // Here position is the block below the plate; if it is gone, the plate above breaks.
            if (Map.GetBlock(position.X, position.Y, position.Z) == null)
            {
                BreakBlock(blockProcessService, position + Vector3i.Up);
            }
        }

        /// <summary>
        /// Registers visual shape of block.
        /// </summary>
        /// <param name="atlasResources">
        /// Resource container.
        /// </param>
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _texture = atlasResources.GetBlockTextureRect(TextureName);
        }

        private float GetHeight(byte metaData)
        {
            // Height is (metadata + 1) × 0.125. Example: metadata 3 gives 0.5 and metadata 7 gives
            // 1.0.
            return (MinHeight*metaData) + MinHeight;
        }
    }
}
