/*
 * Signals a successful chunk title change by calling the service with no arguments; nothing in the
 * message is read beyond the base type check.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class SetChunkTitleSucceededEvent : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.SET_CHUNK_TITLE_SUCCEEDED_EVENT;

        public SetChunkTitleSucceededEvent(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessSetChunkTitleSucceededEvent();
        }
    }
}
