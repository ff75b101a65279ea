/*
 * Wraps a USE_BLOCK_FAILED_EVENT. The constructor keeps the use_block_failed_event sub-message,
 * ProcessEvent hands the whole event object to the service, and ToString logs the error code. If
 * the sub-message is missing, _event stays null and ToString throws NullReferenceException.
 */
using System;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  public class UseBlockFailedEvent : ProtoEvent
  {
    private readonly protocol.pUseBlockFailedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.USE_BLOCK_FAILED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public UseBlockFailedEvent(protocol.pMessage message)
      : base(message)
    {
      protocol.pUseBlockFailedEvent pUseBlockFailedEvent = message.use_block_failed_event;
      if (pUseBlockFailedEvent != null)
        _event = pUseBlockFailedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessUseBlockFailedEvent(this);
    }

    public override String ToString()
    {
      return String.Format("{0}: [error_code:{1}]", EventType,
        _event.error_code);
    }
  }
}
