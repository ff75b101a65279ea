/*
 * Marks a successful logout by calling a parameterless handler on the event-processing service; it
 * reads no payload.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class LogoutSucceeded : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.LOGOUT_SUCCEEDED_EVENT;
        public override bool Logging => true;

        public LogoutSucceeded(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // No payload data is involved, so the call takes no arguments.
            processEventService.ProcessLogoutSucceeded();
        }
    }
}
