/*
 * Lever block item. Its Use orients the lever from the clicked face, or from the player's facing
 * when that face is the top or bottom, and writes the resulting data at the adjacent position.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using ProtoBuf;
using UnityEngine;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemLever : ItemBlock
    {
        public override Vector3 HandViewItemCorrectionRotate => new Vector3(25, 0, 45);

        public ItemLever(short id, IBlockSet blockSet) : base(id, blockSet)
        {
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
            {
                return false;
            }
            // For top and bottom faces, hitPosition is replaced by the player's direction cast to
            // Vector3i. GetMetadata then receives that direction instead of the clicked block's
            // position.
            if (side == CardinalDirections.Bottom || side == CardinalDirections.Top)
                hitPosition = (Vector3i)playerController.GetPlayerDirection();

            BlockMetadata meta = blockInHand.GetMetadata(side, hitPosition, (byte)itemStack.ItemDamage);
            // A new BlockData is built only to carry the low data byte from meta; only its Data
            // value is passed on.
            BlockData blockData = blockDataFactory.CreateBlockData(blockInHand, 0);
            blockData.Data = meta.DataLo;
            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, position, true, true);
            return true;
        }
    }
}
