/*
 * Forwards one private-chest change to the service as a slot and the item stack now in it, both
 * taken from the payload.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class PrivateChestUpdatedEvent : ProtoEvent
    {
        private readonly pPrivateChestUpdatedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PRIVATE_CHEST_UPDATED_EVENT;
            }
        }

        public PrivateChestUpdatedEvent(pMessage message)
            : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.private_chest_updated_event != null)
            {
                _event = message.private_chest_updated_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPrivateChestUpdatedEvent(_event.slot, _event.item_stack);
        }
    }
}
