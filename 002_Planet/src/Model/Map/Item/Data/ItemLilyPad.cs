/*
 * Lily pad block item, placed at the adjacent position when the held block accepts the clicked
 * face and its collision boxes there do not overlap the player. It is always written with data 0.
 * Use returns false when either check fails.
 */
using System;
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
    public class ItemLilyPad : ItemBlock
    {
        public ItemLilyPad(short id, IBlockSet blockSet) : base(id, blockSet)
        {
        }

        public override Boolean Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
            {
                return false;
            }

            // The bounds are taken at metadata 0, which matches the data written below.
            Bounds[] bounds = blockInHand.GetCollisionBoundingBoxes(position, 0);

            if (playerController.BoundingBoxIntersectWith(bounds))
            {
                return false;
            }

            blocksProcessService.PutBlockData(blockInHand.Id, (byte)0, position, true, true);

            return true;
        }
    }
}
