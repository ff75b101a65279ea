/*
 * Base handler for a player using the held item on an animal. Apply sends untamed tameable animals
 * down the taming path. Otherwise it sends hungry ageable animals offered a breeding item down the
 * virtual breeding path that subclasses override. Each success consumes one item from the selected
 * slot and publishes an inventory update and a map entity update through the process event
 * service. Release nulls the shared player and service references, so calls after it fail.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using protocol;
using Zenjector.Interface;
using UnityEngine;
using Vector2i = Planet.Tools.Map.Vector2i;

namespace Planet.Service.Singleplayer.EntityProcessor
{
    public class FeedEntityProcessor : IEntityProcessor, IReleasable
    {
        #region Fields

        protected IProcessEventService ProcessEventService;
        protected ISingleplayerPlayer SingleplayerPlayer;

        #endregion

        #region Constructors and Destructors

        public FeedEntityProcessor(ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IProcessEventService processEventService)
        {
            // The player is read from the holder once, at construction.
            SingleplayerPlayer = singleplayerPlayerHolder.Player;
            ProcessEventService = processEventService;
        }

        #endregion

        #region Public Methods and Operators

        public virtual bool Apply(ISingleplayerEntity entity)
        {
            var ageableEntity = entity as IAgeableEntity;
            var tameableEntity = entity as ITameableEntity;
            // Untamed tameable animals never reach the breeding checks; the result of the taming
            // attempt is returned as is.
            if (tameableEntity != null && !tameableEntity.Tame.IsTamed)
            {
                // The static type ITameableEntity selects the taming overload, not the virtual
                // breeding one.
                return FeedAnimal(tameableEntity);
            }
            // Order matters: the item must be non-empty before its breeding suitability is tested,
            // and FeedAnimal runs only when every earlier check passes.
            return ageableEntity != null &&
                   !SingleplayerPlayer.SingleplayerInventory.CurrentItem.IsEmpty &&
                   ageableEntity.Breeding.IsHunger &&
                   ageableEntity.Breeding.IsBreedingItem(SingleplayerPlayer.SingleplayerInventory.CurrentItem) &&
                   FeedAnimal(ageableEntity);
        }

        public virtual IList<IReleasable> Release()
        {
            SingleplayerPlayer = null;
            ProcessEventService = null;
            // Returns an empty list, as this class hands over no further releasable objects.
            return new List<IReleasable>();
        }

        #endregion

        #region Methods

        protected bool FeedAnimal(ITameableEntity tameableEntity)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            // With a taming item, the animal is tamed to this player before the item is consumed.
            if (tameableEntity.Tame.IsTamingItem(currentItem))
            {
                tameableEntity.Tame.Tame(SingleplayerPlayer, true);
                DecreaseItem();
                Vector3 localPos = Chunk.ToLocalPosition(tameableEntity.ChunkPosition, tameableEntity.Position);
                MapEntityUpdatedEvent entityEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                    tameableEntity.Id, tameableEntity.SingleplayerEntityType,
                    tameableEntity.ChunkPosition, localPos, tameableEntity.Rotation.y, 0, false, 0);
                // Writes the player's id onto the protobuf entity as its owner.
                entityEvent.ProtoEvent.entity.owner_id = SingleplayerPlayer.Id;
                ProcessEventService.ProcessMapEntityUpdatedEvent(entityEvent);
                return true;
            }
            return false;
        }

        protected virtual bool FeedAnimal(IAgeableEntity animalEntity)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            // Eat decides whether the item is accepted; when it refuses, nothing is consumed or
            // published.
            if (animalEntity.Breeding.Eat(currentItem))
            {
                DecreaseItem();
                Vector3 localPos = Chunk.ToLocalPosition(animalEntity.ChunkPosition, animalEntity.Position);
                MapEntityUpdatedEvent entityEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                    animalEntity.Id, animalEntity.SingleplayerEntityType,
                    animalEntity.ChunkPosition, localPos, animalEntity.Rotation.y, 0, false, 0);
                EventServiceFactory.SpecifyHunger(entityEvent, animalEntity.Breeding.IsHunger);
                ProcessEventService.ProcessMapEntityUpdatedEvent(entityEvent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Consumes one item and reports only the currently selected slot.
        /// </summary>
        private void DecreaseItem()
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            currentItem.DecreaseItemCount(1);
            ProcessEventService.ProcessInventoryUpdatedEvent(
                new[] {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot},
                new[] {EventServiceFactory.CreatePItemStack(currentItem)});
        }

        #endregion
    }
}
