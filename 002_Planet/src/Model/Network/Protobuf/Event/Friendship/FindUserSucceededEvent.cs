/*
 * Wraps a FIND_USER_SUCCEEDED_EVENT from the server. The constructor takes the
 * find_user_succeeded_event sub-message out of the incoming pMessage, and ProcessEvent hands its
 * result list to the event service. Logging is on, and ToString logs only the number of users
 * found.
 */
using System;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event.Friendship
{
  internal class FindUserSucceededEvent : ProtoEvent
  {
    private readonly protocol.pFindUserSucceededEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.FIND_USER_SUCCEEDED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public FindUserSucceededEvent(protocol.pMessage message) : base(message)
    {
      protocol.pFindUserSucceededEvent fUsrSucceededEvent = message.find_user_succeeded_event;
      // If the sub-message is absent, _event stays null and both later methods throw
      // NullReferenceException.
      if (fUsrSucceededEvent != null)
        _event = fUsrSucceededEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessFindUserSucceededEvent(_event.result);
    }

    public override String ToString()
    {
      return string.Format("{0}: [users count:{1}]", EventType, _event.result.Count);
    }
  }
}
