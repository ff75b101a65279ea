/*
 * Marks a failed map leave and hands the event object to the event-processing service; it reads no
 * payload.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class LeaveMapFailed : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.LEAVE_MAP_FAILED_EVENT;

        public LeaveMapFailed(pMessage message) : base(message)
        {

        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // Passes itself; the constructor stores nothing beyond what the base keeps.
            processEventService.ProcessLeaveMapFailed(this);
        }
    }
}
