/*
 * Decides where sugar cane may be placed and when it must break. The cell must be empty or
 * replaceable and lie outside the spawn chunk. Below it there must be either another cane or a
 * block with id 2, 3 or 12 that has water next to it.
 */
using Zenject;

using Planet.Enums;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class SugarCaneBlock : CrossBlock
    {
        public SugarCaneBlock(byte id) : base(id, BlockMaterial.Plants)
        {
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // hitPosition is the clicked block; adding the side gives the cell the cane would
            // occupy.
            var alphaCoords = hitPosition + (Vector3i)side;

            var cell = Map.GetBlock(alphaCoords.X, alphaCoords.Y, alphaCoords.Z);
            bool isSpawnChunk = Map.GetChunk(Chunk.ToChunkPosition(alphaCoords)).IsSpawnChunk;
            return (cell == null || cell.IsReplaceable(alphaCoords)) && !isSpawnChunk && CanBlockStay(alphaCoords);
        }

        public bool CanBlockStay(Vector3i hitPosition)
        {
            hitPosition += Vector3i.Down;
            var blockData = Map.GetBlockData(hitPosition);
            // Stacking onto an existing cane needs no water check.
            if (blockData.Id == Id)
                return true;
            if (blockData.Id == 3 || blockData.Id == 2 ||
                blockData.Id == 12)
                for (int i = 0; i < Vector3i.Directions.Length - 2; ++i)
                {
                    var pos = hitPosition + Vector3i.Directions[i];
                    if (Map.GetBlockMaterial(pos.X, pos.Y, pos.Z) == BlockMaterial.Water) 
                        return true;
                }
            return false;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var boundingVolume = new Bounds();
            boundingVolume.SetMinMax(
                position + new Vector3(0.125f, 0, 0.125f), 
                position + new Vector3(0.875f, 1, 0.875f));
            return boundingVolume;
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
        {
            if (direction == Vector3i.Down) return;
            // && binds tighter than ||. With direction Up, the cane breaks only when the block at
            // position is empty. With any other direction except Down, it breaks when that block's
            // material is not transparent. The cell broken is position + direction.
            if (direction == Vector3i.Up && Map.GetBlock(position.X, position.Y, position.Z) == null ||
                direction != Vector3i.Up && !Map.GetBlockMaterial(position.X, position.Y, position.Z).IsTransparent)
                BreakBlock(blockProcessService, position + direction, null, true);
        }
    }
}
