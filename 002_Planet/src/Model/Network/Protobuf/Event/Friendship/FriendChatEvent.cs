/*
 * Turns a FRIEND_CHAT_EVENT into a call on the event service with the sender's user id, the
 * message text and the invites_to_play flag. The constructor keeps the sub-message and
 * ProcessEvent unpacks it. The class has no logging override or ToString.
 */
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FriendChatEvent : ProtoEvent
  {
    private readonly protocol.pFriendChatEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FRIEND_CHAT_EVENT; }
    }

    public FriendChatEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFriendChatEvent fChatEvent = message.friend_chat_event;
      if (fChatEvent != null)
        _event = fChatEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFriendChatEvent(_event.source_user_id, _event.message, _event.invites_to_play);
    }
  }
}
