/*
 * Seed items, placed in the Seeds category, that put their block down through ItemBlockProducer.
 * The nether wart item is singled out and always returns false before the base placement runs.
 * Every other id uses the base Use unchanged.
 */
using System;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Map;
using ProtoBuf;
using UnityEngine;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemSeeds : ItemBlockProducer
    {
        public override ItemCategory ItemCategory => ItemCategory.Seeds;

        public ItemSeeds(short id, short blockId) : base(id, blockId)
        {
            
        }

        public override Boolean Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            // Id is this item's own id, not the clicked block's, so this item type is refused on
            // every target.
            if (Id == (Int32)ItemTypes.Nether_WartId)
            {
                return false;
            }
            return base.Use(itemStack, blockInHand, side, hitPosition, position, map, blockDataFactory, playerController, blocksProcessService, blockSet);
        }
    }
}
