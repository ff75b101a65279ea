/*
 * Wraps an UNSUBSCRIBE_CHUNKS_FAILED_EVENT in the same way as the subscribe-failure event.
 * ProcessEvent passes this object itself to the event service, and ToString prints the error_code
 * for the enabled log. The constructor copies the sub-message from the incoming pMessage only when
 * it is present.
 */
using System;
using Planet.Service.Network;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Event
{
  public class UnsubscribeChunksFailedEvent : ProtoEvent
  {
    private readonly protocol.pUnsubscribeChunksFailedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.UNSUBSCRIBE_CHUNKS_FAILED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }


    public UnsubscribeChunksFailedEvent(protocol.pMessage message)
      : base(message)
    {
      protocol.pUnsubscribeChunksFailedEvent pUnsubscribeChunksFailedEvent = message
        .unsubscribe_chunks_failed_event;
      // Otherwise _event stays null and ToString throws.
      if (pUnsubscribeChunksFailedEvent != null)
        _event = pUnsubscribeChunksFailedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessUnsubscribeChunksFailedEvent(this);
    }

    public override string ToString()
    {
      return String.Format("{0}: [error_code:{1}]", EventType,
        _event.error_code);
    }
  }
}
