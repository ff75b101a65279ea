/*
 * Places a block whose orientation follows where the player is looking, and renders its inventory
 * mesh in one fixed orientation. Use picks Top, Bottom or a horizontal facing from the camera
 * pitch and turns that into metadata through the held block. It then rejects placements that would
 * overlap the player and otherwise writes the block.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class DirectionalItemBlock : ItemBlock
    {
        private readonly IBlockSet _blockSet;

        public DirectionalItemBlock(short id, IBlockSet blockSet) : base(id, blockSet) => _blockSet = blockSet;

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            CardinalDirections direction;
            // The camera's x rotation goes through MathU.DeltaAngle from 0 and is compared with
            // ±50 below: 60 selects Top, -70 selects Bottom, and 20 falls through to the player's
            // horizontal facing.
            var playerAngle = MathU.DeltaAngle(0, playerController.CameraRotation.x);

            if (playerAngle > 50)
                direction = CardinalDirections.Top;
            else if (playerAngle < -50)
                direction = CardinalDirections.Bottom;
            else
                direction = playerController.GetPlayerDirection();

            var metadata = blockInHand.GetMetadata(direction, hitPosition, (byte) itemStack.ItemDamage);
            var blockData = blockDataFactory.CreateBlockData(blockInHand);
            blockData.Data = metadata.DataLo;

            var boundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, blockData.Metadata);
            if (playerController.BoundingBoxIntersectWith(boundingBoxes))
                return false;

            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, position);
            return true;
        }

        /// <summary>
        /// Ignores the metaData argument and always builds from the low byte of the metadata the
        /// block gives for North at the origin, so every inventory mesh uses that one orientation.
        /// </summary>
        public override Mesh BuildMesh(short metaData = 0, int? rgb = default, MeshRenderer renderer = default)
        {
            var data = (byte) _blockSet[BlockId].GetMetadata(CardinalDirections.North, Vector3i.Zero).DataLo;
            return base.BuildMesh(data, rgb, renderer);
        }
    }
}
