/*
 * Forwards a FRIEND_UPDATED_EVENT to the event service as the updated friend record plus the
 * show_alert flag. The constructor keeps the sub-message. ToString reads friend.user.id and prints
 * both permission values and whether each was set, as reported by the protobuf Specified flags.
 */
using System;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FriendUpdatedEvent : ProtoEvent
  {
    private readonly protocol.pFriendUpdatedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FRIEND_UPDATED_EVENT; }
    }


    public FriendUpdatedEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFriendUpdatedEvent pFriendUpdatedEvent = message.friend_updated_event;
      if (pFriendUpdatedEvent != null)
        _event = pFriendUpdatedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFriendUpdatedEvent(_event.friend, _event.show_alert);
    }

    public override String ToString()
    {
      // friend and friend.user must both be present, or formatting throws.
      return String.Format("{0}: [Id:{1}, permissions:{2}, requested_permissions: {3}, permissions_specified: {4}, requested_permissions_specified: {5}]",
        EventType, _event.friend.user.id, _event.friend.permissions, _event.friend.requested_permissions, _event.friend.permissionsSpecified, _event.friend.requested_permissionsSpecified);
    }
  }
}
