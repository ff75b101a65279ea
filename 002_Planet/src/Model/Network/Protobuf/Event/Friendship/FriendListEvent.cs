/*
 * Wraps a FRIEND_LIST_EVENT. The constructor keeps the friend_list_event sub-message, and
 * ProcessEvent passes its whole list to the event service. ToString logs only the list size, under
 * the label approved.Count.
 */
using System;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FriendListEvent : ProtoEvent
  {
    private readonly protocol.pFriendListEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FRIEND_LIST_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }


    public FriendListEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFriendListEvent fLstEvent = message.friend_list_event;
      // A missing sub-message leaves _event null, so ProcessEvent and ToString would then throw.
      if (fLstEvent != null)
        _event = fLstEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFriendListEvent(_event.list);
    }

    public override String ToString()
    {
      return string.Format("{0}: [approved.Count:{1}]", EventType, _event.list.Count);
    }
  }
}
