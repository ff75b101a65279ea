/*
 * Handles an incoming FRIENDSHIP_REQUEST_EVENT. The constructor takes the friendship_request_event
 * sub-message, and ProcessEvent passes its source and permissions to the event service. ToString
 * prints both for the enabled log, formatting the source with ConvertToString. A missing
 * sub-message leaves _event null and makes both methods throw.
 */
using System;
using Planet.Service.Network;
using Planet.Tools.Extensions;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FriendshipRequestEvent : ProtoEvent
  {
    private readonly protocol.pFriendshipRequestEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FRIENDSHIP_REQUEST_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }


    public FriendshipRequestEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFriendshipRequestEvent fRequestEvent = message.friendship_request_event;
      if (fRequestEvent != null)
        _event = fRequestEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFriendshipRequestEvent(_event.source, _event.permissions);
    }

    public override String ToString()
    {
      return string.Format("{0}: [source:{1} permissions: {2}]", EventType, _event.source.ConvertToString(),
        _event.permissions);
    }
  }
}
