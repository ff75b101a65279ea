/*
 * Reports a SETUP_PROTOCOL_FAILED_EVENT to the event service with its error code and a market URL
 * taken from the message. The constructor keeps the sub-message only when it is present. ToString
 * prints both values for the log that the Logging override enables.
 */
using System;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  internal class SetupProtocolFailed : ProtoEvent
  {
    private readonly protocol.pSetupProtocolFailedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.SETUP_PROTOCOL_FAILED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public SetupProtocolFailed(protocol.pMessage message) : base(message)
    {
      protocol.pSetupProtocolFailedEvent setupProtocolFailedEvent = message.setup_protocol_failed_event;
      // When the sub-message is absent, _event remains null and ProcessEvent throws.
      if (setupProtocolFailedEvent != null)
        _event = setupProtocolFailedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessSetupProtocolFailed(_event.error_code, _event.market_url);
    }

    public override String ToString()
    {
      return String.Format("{0}: [error_code:{1}, market_url:{2}]", EventType,
        _event.error_code, _event.market_url);
    }
  }
}
