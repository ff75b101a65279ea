/*
 * Redstone dust item tied to a block id. It places that block at the adjacent position when the
 * held block accepts the clicked face and its collision boxes would not overlap the player. The
 * data written comes from the block's GetMetadata for that face and the stack's damage.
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
    public class ItemRedstoneDust : Item
    {
        public ItemRedstoneDust(short id, short blockId) : base(id, blockId)
        {
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand,
            CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map,
            IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
            {
                return false;
            }
            // ItemDamage is cast to a byte before it is passed to GetMetadata.
            BlockMetadata meta = blockInHand.GetMetadata(side, hitPosition, (byte)itemStack.ItemDamage);
            BlockData blockData = blockDataFactory.CreateBlockData(blockInHand, 0);
            blockData.Data = meta.DataLo;
            // The bounds are computed from the Metadata of the new data, so placement is refused
            // only where that shape meets the player.
            Bounds[] bounds = blockInHand.GetCollisionBoundingBoxes(position, blockData.Metadata);
            if (playerController.BoundingBoxIntersectWith(bounds))
            {
                return false;
            }
            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, position, true, true);
            return true;
        }
    }
}
