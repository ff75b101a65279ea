/*
 * Marks a crafting success; the message carries no payload that this wrapper reads, and the
 * service is called with no arguments.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class CraftingSucceededEvent : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.CRAFTING_SUCCEEDED_EVENT;

        public CraftingSucceededEvent(pMessage message): base(message)
        {
            
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessCraftingSucceededEvent();
        }
    }
}
