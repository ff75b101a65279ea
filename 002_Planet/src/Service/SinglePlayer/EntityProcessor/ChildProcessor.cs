/*
 * Feeding behavior for young animals. The override consumes one item from the selected slot, cuts
 * the animal's growing age by a tenth and publishes an entity update carrying hunger, maturity,
 * in-love and skin data. It makes no Breeding.Eat call and always returns true. The inherited
 * Apply still checks hunger and the breeding item before calling it.
 */
using Planet.Model.Map;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Tools;
using protocol;
using UnityEngine;
using Vector2i = Planet.Tools.Map.Vector2i;

namespace Planet.Service.Singleplayer.EntityProcessor
{
    public class ChildProcessor : FeedEntityProcessor
    {
        #region Fields

        private readonly IToolsService _toolsService;

        #endregion

        #region Constructors and Destructors

        public ChildProcessor(ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IProcessEventService processEventService, IToolsService toolsService) :
            base(singleplayerPlayerHolder, processEventService)
        {
            _toolsService = toolsService;
        }

        #endregion

        #region Methods

        protected override bool FeedAnimal(IAgeableEntity animalEntity)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            currentItem.DecreaseItemCount(1);
            ProcessEventService.ProcessInventoryUpdatedEvent(
                new[] {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot},
                new[] {EventServiceFactory.CreatePItemStack(currentItem)});
            // The cast truncates toward zero: 1000 becomes 900, and 5 becomes 4 (4.5 truncated).
            animalEntity.Age.GrowingAge = (int) (animalEntity.Age.GrowingAge * 0.9f);
            Vector3 localPos = Chunk.ToLocalPosition(animalEntity.ChunkPosition, animalEntity.Position);
            MapEntityUpdatedEvent entityEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                animalEntity.Id, animalEntity.SingleplayerEntityType,
                animalEntity.ChunkPosition, localPos, animalEntity.Rotation.y, 0, false, 0);
            EventServiceFactory.SpecifyHunger(entityEvent, animalEntity.Breeding.IsHunger);

            // Maturity is computed against the current world tick count.
            EventServiceFactory.SpecifyMaturity(entityEvent, animalEntity, _toolsService.TimeController.Ticks);
            EventServiceFactory.SpecifyIsInLove(entityEvent, true);

            // Assumes the animal is also an IMob; the cast throws otherwise.
            EventServiceFactory.SpecifySkin(entityEvent, ((IMob) animalEntity).SkinId);
            ProcessEventService.ProcessMapEntityUpdatedEvent(entityEvent);
            return true;
        }

        #endregion
    }
}
