/*
 * Wraps a SUBSCRIBE_CHUNKS_FAILED_EVENT. Unlike most events here, ProcessEvent passes the event
 * object itself to the service rather than unpacked fields. The constructor keeps the sub-message,
 * and ToString prints its error_code for the enabled log.
 */
using Planet.Service.Network;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Event
{
  public class SubscribeChunksFailedEvent : ProtoEvent
  {
    private readonly protocol.pSubscribeChunksFailedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.SUBSCRIBE_CHUNKS_FAILED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }


    public SubscribeChunksFailedEvent(protocol.pMessage message) : base(message)
    {
      protocol.pSubscribeChunksFailedEvent pSubscribeChunksFailedEvent =
        message.subscribe_chunks_failed_event;
      // A missing sub-message leaves _event null, so ToString would throw.
      if (pSubscribeChunksFailedEvent != null)
        _event = pSubscribeChunksFailedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessSubscribeChunksFailedEvent(this);
    }

    public override string ToString()
    {
      return string.Format("{0}: [error_code:{1}]", EventType,
        _event.error_code);
    }
  }
}
