/*
 * Passes the splash_event sub-message of an incoming SPLASH_EVENT straight to the event service.
 * The constructor copies it from the pMessage. If the sub-message is missing, _event stays null
 * and is passed on as null.
 */
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  public class SplashEvent : ProtoEvent
  {
    private readonly protocol.pSplashEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.SPLASH_EVENT; }
    }

    public SplashEvent(protocol.pMessage message) : base(message)
    {
      protocol.pSplashEvent pSplashEvent = message.splash_event;
      if (pSplashEvent != null)
        _event = pSplashEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessSplashEvent(_event);
    }
  }
}
