/*
 * Places a sign from an item. Clicking the top face places a standing sign whose data encodes the
 * player's yaw. Any other face places a wall sign whose data comes from that block's metadata for
 * the clicked side.
 */
using UnityEngine;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    public class ItemSign : Item
    {
        #region Constructor

        public ItemSign(short id) : base(id, 63)
        {
            MaxStackSize = 16;
        }

        #endregion

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map,
            IBlockDataFactory blockDataFactory, IPlayerController playerController,
            IBlocksProcessService blocksProcessService,
            IBlockSet blockSet)
        {
            // The blockInHand argument is overwritten with the sign block chosen by the clicked
            // side, so the caller's value is not used.
            blockInHand = blockSet[side != CardinalDirections.Top ? WellKnownBlock.WallSign : WellKnownBlock.Sign];

            // Refuses placement when the chosen sign block cannot go on the clicked side at
            // hitPosition.
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            BlockData breplace = blockDataFactory.CreateBlockData(blockInHand, 0);

            // Yaw is split into 16 steps of 22.5 degrees. For example, 100 degrees gives 4.44, and
            // the byte cast truncates it to 4.
            if (side == CardinalDirections.Top)
                breplace.Data = (byte) ((playerController.CurrentRotationY/22.5f) % 16);
            else
                breplace.Data = blockInHand.GetMetadata(side, hitPosition).DataLo;

            // Writes at the adjacent placement position, not at the clicked block.
            blocksProcessService.PutBlockData(blockInHand.Id, breplace.Data, position, false, true, null);

            return true;
        }
    }
}
