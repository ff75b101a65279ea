/*
 * Handles a FRIENDSHIP_CANCELLED_EVENT. The constructor keeps the sub-message from the incoming
 * pMessage, ProcessEvent passes its source to the event service, and ToString formats that source
 * with the ConvertToString extension for the enabled log. If the sub-message is missing, _event
 * stays null and both methods throw NullReferenceException.
 */
using System;
using Planet.Service.Network;
using Planet.Tools.Extensions;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FriendshipCancelledEvent : ProtoEvent
  {
    private readonly protocol.pFriendshipCancelledEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FRIENDSHIP_CANCELLED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public FriendshipCancelledEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFriendshipCancelledEvent pFriendshipCancelledEvent =
        message.friendship_cancelled_event;
      if (pFriendshipCancelledEvent != null)
        _event = pFriendshipCancelledEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFriendshipCancelledEvent(_event.source);
    }

    public override String ToString()
    {
      return string.Format("{0}: [source:{1}]", EventType, _event.source.ConvertToString());
    }
  }
}
