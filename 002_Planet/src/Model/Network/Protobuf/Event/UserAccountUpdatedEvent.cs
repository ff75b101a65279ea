/*
 * Forwards the user_account from a USER_ACCOUNT_UPDATED_EVENT to the event service. Besides
 * enabling Logging, it overrides the base-class Immediate flag to true, which no other event here
 * does. The constructor keeps the sub-message only when it is present; otherwise ProcessEvent
 * throws on the null reference.
 */
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  internal class UserAccountUpdatedEvent : ProtoEvent
  {
    private readonly protocol.pUserAccountUpdatedEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.USER_ACCOUNT_UPDATED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public override bool Immediate
    {
      get { return true; }
    }

    public UserAccountUpdatedEvent(protocol.pMessage message) : base(message)
    {
      protocol.pUserAccountUpdatedEvent pUserAccountUpdatedEvent = message
        .user_account_updated_event;
      if (pUserAccountUpdatedEvent != null)
        _event = pUserAccountUpdatedEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessUserAccountUpdatedEvent(_event.user_account);
    }
  }
}
