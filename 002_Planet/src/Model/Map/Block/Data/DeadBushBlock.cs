/*
 * Decides where a dead bush may be placed and gives it a selection box. The block under the target
 * cell must have one of three listed ids. The target cell must hold no fluid unless its metadata
 * is 0, and it must be empty or hold a block that reports itself replaceable. It must also lie
 * outside the spawn chunk.
 */
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class DeadBushBlock : FlowerBlock
    {
        public DeadBushBlock(byte id) : base(id) { }

        public override bool CanBePlaced(Planet.Enums.CardinalDirections side, Vector3i hitPosition)
        {
            // The side offset gives the target cell, and Vector3i.Down then moves to the block
            // that would carry the plant.
            var point = hitPosition + (Vector3i)side + Vector3i.Down;
            var block = Map.GetBlock(point.X, point.Y, point.Z);

            if (block == null || (block.Id != 12 && block.Id != 172 && block.Id != 3))
                return false;

            point = point + Vector3i.Up;
            var material = Map.GetBlockMaterial(point.X, point.Y, point.Z);
            var blockData = Map.GetBlockData(point);

            // && binds tighter than ||, so the cell passes when it holds neither water nor lava,
            // or when its metadata is 0 whatever the material.
            if (!ReferenceEquals(material, BlockMaterial.Water) && !ReferenceEquals(material, BlockMaterial.Lava)
                || blockData.Metadata == 0)
            {
                block = Map.GetBlock(point.X, point.Y, point.Z);
                var spawnChunk = Map.GetChunk((Chunk.ToChunkPosition(point))).IsSpawnChunk;
                return (block == null || block.IsReplaceable(point + Vector3i.Down)) && !spawnChunk;
            }

            return false;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var selectedBoundingBox = new Bounds();
            // The box is inset 0.1 on X and Z and spans the full height, and metadata is ignored;
            // e.g. position (2,5,3) gives (2.1,5,3.1) to (2.9,6,3.9).
            selectedBoundingBox.SetMinMax(
            (new Vector3(0.1f, 0.0f, 0.1f)) + (Vector3)position
            , (new Vector3(0.9f, 1.0f, 0.9f)) + (Vector3)position
            );
            return selectedBoundingBox;
        }
    }
}
