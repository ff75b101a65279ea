namespace Planet.Model.Map.Block.Data
{
    using Builder;
    using JetBrains.Annotations;
    using Material;
    using Service.Map;
    using Tools.Map;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Base model of slab block.
    /// </summary>
    public abstract class SlabBlock : Block
    {
        [NotNull] protected abstract string[] BlockStepNames { get; }

        [NotNull]
        private readonly Vector3 _size = new Vector3(1f, 0.5f, 1f);

        /// <inheritdoc />
        protected SlabBlock(byte id, [NotNull] BlockMaterial material) : base(id, material)
        {
            // Marking slabs transparent makes neighbours draw their faces against them, and
            // IsFullyOpaque then reports false.
            IsTransparent = true;
            // The icon is shown at half height.
            IconLocalYScale = 0.5f;
            LightOpacity = 0;
        }

        public override bool IsFullyOpaque
        {
            get { return !IsTransparent; }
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
            // Collision matches the selection box.
            return new[] {GetSelectedBoundingBox(position, metadata)};
        }

        public override string GetName(byte metadata = 0)
        {
            // Out-of-range metadata falls back to the first name.
            if (metadata >= BlockStepNames.Length)
            {
                metadata = 0;
            }
            return BlockStepNames[metadata];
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
            // The height comes from GetSize: 0.5 unless a subclass changes it.
            bounds.SetMinMax((Vector3) position, new Vector3(1f, GetSize(metadata).y, 1f) + (Vector3) position);
            return bounds;
        }

        /// <summary>
        /// Gets size of slab
        /// </summary>
        /// <param name="metaData"></param>
        /// <returns></returns>
        public virtual Vector3 GetSize(byte metaData)
        {
            return _size;
        }

        /// <summary>
        /// Changes block meta-data depending on block visibility.
        /// </summary>
        /// <param name="blockData">
        /// Properties of block model.
        /// </param>
        /// <param name="worldPos">
        /// Block position in world.
        /// </param>
        /// <param name="vertexCount">
        /// Number of shown vertices.
        /// </param>
        /// <param name="initResult">
        /// Initial value.
        /// </param>
        /// <returns>
        /// Value characterizing visibility.
        /// </returns>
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
                // Bit i stands for direction i. Faces already set in initResult are skipped and
                // add no vertices.
                var bit = (byte) (1 << i);
                if ((blockMetaData & bit) == bit)
                {
                    continue;
                }

                BlockData neighborEntityBlockData;
                {
                    var neighborPosition = localPos + Vector3i.Directions[i];
                    // Neighbours inside this 16-wide chunk are read directly; others go through
                    // the map.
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


                // Neighbours with id 255 never expose a face.
                if (neighborEntityBlockData.Id == 255)
                {
                    continue;
                }

                // A face shows when the neighbour is see-through and of another id. The top also
                // shows when this block is one of the listed slabs, and the bottom shows when the
                // block below is a listed slab.
                if (((!neighborEntityBlockData.IsOpaque || neighborEntityBlockData.IsTransparent) &&
                     neighborEntityBlockData.Id != blockData.Id) ||
                    (Vector3i.Directions[i] == Vector3i.Up && IsPartlyTransparent(Id)) ||
                    (Vector3i.Directions[i] == Vector3i.Down && IsPartlyTransparent(neighborEntityBlockData.Id)))
                {
                    blockMetaData |= bit;
                    vertexCount += 4;
                }
            }

            return blockMetaData;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            base.InitBuilder(blockBuilderFactory);
            // The mesh is built once from the metadata-0 size.
            Vertices = BlockBuilder.Bounds2Vertices(GetSize(0));
        }

        /// <summary>
        /// Verifies whether block is transparent.
        /// </summary>
        /// <param name="blockId"> 
        /// Identification number of block.
        /// </param>
        private static bool IsPartlyTransparent(byte blockId)
        {
            // Double slabs explicitly not supported
            switch (blockId)
            {
                case 44:  // Simple Slab
                case 182: // Red Sand Slab
                case 126: // Wood Slab
                    return true;
            }
            return false;
        }
    }
}
