/*
 * Wraps a TELEPORT_FAILED_EVENT. The constructor takes the teleport_failed_event sub-message, and
 * ProcessEvent hands this whole event object to the service instead of its fields. ToString prints
 * the error code for the enabled log.
 */
using System;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  public class TeleportFailedEvent : ProtoEvent
  {
    private readonly protocol.pTeleportFailedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.TELEPORT_FAILED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public TeleportFailedEvent(protocol.pMessage message)
      : base(message)
    {
      protocol.pTeleportFailedEvent pTpFailedEvent = message.teleport_failed_event;
      // If the sub-message is absent, _event stays null and ToString throws.
      if (pTpFailedEvent != null)
        _event = pTpFailedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessTeleportFailedEvent(this);
    }

    public override String ToString()
    {
      return String.Format("{0}: [error_code:{1}]", EventType,
        _event.error_code);
    }
  }
}
