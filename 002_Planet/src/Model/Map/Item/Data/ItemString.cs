/*
 * Places the block tied to the string item. It checks that the block can go on the clicked side,
 * then takes metadata from that side, the position and ItemDamage, and writes it at the placement
 * position. No player collision test runs before the write.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// String item model representation
    /// </summary>
    public class ItemString : Item
    {
        public override ItemCategory ItemCategory
        {
            // Groups the item under the Tripwire category.
            get { return ItemCategory.Tripwire; }
        }

        #region Constructor

        /// <summary>
        /// Passes blockId to the base Item constructor along with the item id.
        /// </summary>
        public ItemString(short id, short blockId) : base(id, blockId)
        {
        }

        #endregion

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController,
            IBlocksProcessService blocksProcessService,
            IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            BlockMetadata meta = blockInHand.GetMetadata(side, hitPosition, (byte) itemStack.ItemDamage);
            BlockData breplace = blockDataFactory.CreateBlockData(blockInHand, 0);
            // The data is the low byte of the computed metadata.
            breplace.Data = meta.DataLo;
            blocksProcessService.PutBlockData(blockInHand.Id, breplace.Data, position, true, true, null);
            return true;
        }
    }
}
