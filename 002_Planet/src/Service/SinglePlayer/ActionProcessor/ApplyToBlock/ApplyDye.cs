/*
 * Recolours a filled cauldron with dye. When the held item's id is 351 and the target is a
 * cauldron with a level above 0, the tile entity's colour is replaced. One item is then taken from
 * the stack, and the slot update is sent with the stack's NeedToRemove flag.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyDye : ApplyToBlock
    {
        private readonly ITileEntityService _tileEntityService;

        public ApplyDye(ISingleplayerPutBlockService putBlockService, ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map, IProcessEventService processEventService, IItemStackFactory itemStackFactory, ITileEntityService tileEntityService) : base(putBlockService, singleplayerPlayerHolder, map, processEventService, itemStackFactory)
        {
            _tileEntityService = tileEntityService;
        }

        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks)
        {
            bool result = false;
            var stack = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            changedChunks = new List<Vector2i>();
            if (stack.Item.Id == 351 && blockData.Id == (byte) BlockIdsEnum.Cauldron && blockData.Metadata > 0)
            {
                // The palette index is 15 minus the item's damage, so damage 0 maps to colour 15
                // and damage 15 to colour 0.
                var fiilColor = (Color32) BlockColors.GetColor(15 - stack.ItemDamage);
                (_tileEntityService.Get(chunkPosition, localPos) as SingleplayerCauldronTileEntity).ChangeData(0, BlockColors.PackColor(fiilColor));
                changedChunks.Add(chunkPosition);
                ChangeInventory(stack);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Changes the held stack in place and tells listeners whether the stack must now be
        /// removed.
        /// </summary>
        private void ChangeInventory(ItemStack currentItem)
        {
            currentItem.DecreaseItemCount(1);
            ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot}, new List<pItemStack> {EventServiceFactory.CreatePItemStack(currentItem)}, currentItem.NeedToRemove);
        }
    }
}
