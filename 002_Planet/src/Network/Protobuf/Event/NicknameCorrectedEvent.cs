/*
 * Wraps a protocol message about a nickname change and, when processed, passes its old and new
 * values to the event-processing service.
 */
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Network;
using protocol;

namespace Planet.Network.Protobuf.Event
{
  internal class NicknameCorrectedEvent : ProtoEvent
  {
    private readonly pNicknameCorrectedEvent _event;
    protected override pMessage.Type EventType => pMessage.Type.NICKNAME_CORRECTED_EVENT;

    public NicknameCorrectedEvent(pMessage message) : base(message)
    {
      // The nickname payload is taken from the message once, here, and kept for ProcessEvent.
      _event = message.nickname_corrected_event;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessNicknameCorrectedEvent(_event.old_value, _event.new_value);
    }
  }
}
