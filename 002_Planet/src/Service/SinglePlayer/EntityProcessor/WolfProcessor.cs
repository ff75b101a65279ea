/*
 * Wolf feeding. The breeding override tames an untamed wolf: it spends one held item and publishes
 * an inventory update and an entity update. A tamed wolf goes to the standard breeding logic.
 * Apply is inherited, so on this path its hunger and breeding-item checks still run first.
 */
using Planet.Model.Map;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Vector2i = Planet.Tools.Map.Vector2i;
using UnityEngine;

namespace Planet.Service.Singleplayer.EntityProcessor
{
    public class WolfProcessor : FeedEntityProcessor
    {
        #region Constructors and Destructors

        public WolfProcessor(ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IProcessEventService processEventService) :
                base(singleplayerPlayerHolder, processEventService)
        {
        }

        #endregion

        #region Methods

        protected override bool FeedAnimal(IAgeableEntity animalEntity)
        {
            // The cast assumes every animal handled here is tameable; anything else throws.
            var wolf = (ITameableEntity) animalEntity;
            if (!wolf.Tame.IsTamed)
            {
                var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
                // One item is consumed whatever it is, with no taming item check.
                currentItem.DecreaseItemCount(1);
                ProcessEventService.ProcessInventoryUpdatedEvent(
                    new[] {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot},
                    new[] {EventServiceFactory.CreatePItemStack(currentItem)});
                Vector3 localPos = Chunk.ToLocalPosition(animalEntity.ChunkPosition, animalEntity.Position);
                // Tamed to the current player before the update event is built.
                wolf.Tame.Tame(SingleplayerPlayer, true);
                MapEntityUpdatedEvent entityEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                    animalEntity.Id, animalEntity.SingleplayerEntityType,
                    animalEntity.ChunkPosition, localPos, animalEntity.Rotation.y, 0, false, 0);
                ProcessEventService.ProcessMapEntityUpdatedEvent(entityEvent);
                return true;
            }
            return base.FeedAnimal(animalEntity);
        }

        #endregion
    }
}
