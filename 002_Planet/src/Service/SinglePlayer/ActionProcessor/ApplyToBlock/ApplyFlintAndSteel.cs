/*
 * Uses flint and steel on a block. As soon as the tool is held, its durability drops by one and
 * the slot update is sent, before the target is checked. TNT is removed from the map and replaced
 * by an active TNT entity, and an empty target gets fire. Any other block returns false after the
 * tool has still been worn. changedChunks is always empty here.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyFlintAndSteel : ApplyToBlock
    {
        private readonly IEntityPhysicsService _entityPhysicsService;

        public ApplyFlintAndSteel(ISingleplayerPutBlockService putBlockService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IMap map,
            IProcessEventService processEventService,
            IItemStackFactory itemStackFactory,
            IEntityPhysicsService entityPhysicsService) :
            base(putBlockService, singleplayerPlayerHolder, map, processEventService, itemStackFactory)

        {
            _entityPhysicsService = entityPhysicsService;
        }

        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks)
        {
            var result = false;
            changedChunks = new List<Vector2i>();
            // A different held item skips all of this and returns false at no cost.
            if (SingleplayerPlayer.SingleplayerInventory.CurrentItem.Item.Id == (short) ItemIdsEnum.FlintAndSteel)
            {
                var item = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
                item.DamageItem(1);
                var removeItem = item.NeedToRemove;
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot}, new List<pItemStack> {EventServiceFactory.CreatePItemStack(item)}, removeItem);
                var worldPos = chunkPosition.ToWorldPosition(localPos);
                if (blockData.Id == (byte) BlockIdsEnum.Tnt)
                {
                    PutBlockService.RemoveBlockData(worldPos, true);
                    // The entity is centred in the cell on X and Z and rests on the block's floor
                    // on Y.
                    var tntPos = (Vector3) worldPos + new Vector3(0.5f, 0f, 0.5f);
                    _entityPhysicsService.CreateTNT(tntPos).Activate(true);
                    result = true;
                }
                else if (blockData.IsEmpty)
                {
                    // Fire is placed with PutDynamicBlockData rather than PutBlockData.
                    PutBlockService.PutDynamicBlockData((byte) BlockIdsEnum.Fire, 0, worldPos);
                    result = true;
                }
            }

            return result;
        }
    }
}
