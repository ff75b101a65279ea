/*
 * Hands the protocol_settings of a SETUP_PROTOCOL_SUCCEEDED_EVENT to the event service. The
 * constructor copies the sub-message reference from the incoming pMessage, and ProcessEvent reads
 * it. Logging is enabled, and with no ToString override the log uses the inherited text.
 */
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  internal class SetupProtocolSucceeded : ProtoEvent
  {
    private readonly protocol.pSetupProtocolSucceededEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.SETUP_PROTOCOL_SUCCEEDED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public SetupProtocolSucceeded(protocol.pMessage message) : base(message)
    {
      protocol.pSetupProtocolSucceededEvent setupProtocolSucceededEvent = message.setup_protocol_succeeded_event;
      if (setupProtocolSucceededEvent != null)
        _event = setupProtocolSucceededEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessSetupProtocolSucceededEvent(_event.protocol_settings);
    }
  }
}
