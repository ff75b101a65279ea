/*
 * Handles a FRIENDSHIP_REPLY_EVENT, with logging on. ProcessEvent passes the source, the
 * is_accepted flag and the permissions to the event service. The constructor keeps the sub-message
 * only when it is present, and otherwise both methods throw on the null _event. ToString logs the
 * source and acceptance but leaves permissions out.
 */
using System;
using Planet.Service.Network;
using Planet.Tools.Extensions;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FriendshipReplyEvent : ProtoEvent
  {
    private readonly protocol.pFriendshipReplyEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FRIENDSHIP_REPLY_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }


    public FriendshipReplyEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFriendshipReplyEvent fResponsedEvent = message.friendship_reply_event;
      if (fResponsedEvent != null)
        _event = fResponsedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFriendshipReplyEvent(_event.source, _event.is_accepted, _event.permissions);
    }

    public override String ToString()
    {
      return string.Format("{0}: [source:{1}; isAccepted:{2}]", EventType, _event.source.ConvertToString(),
        _event.is_accepted);
    }
  }
}
