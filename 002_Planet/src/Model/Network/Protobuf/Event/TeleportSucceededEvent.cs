/*
 * Wraps a TELEPORT_SUCCEEDED_EVENT and passes its player_position to the event service. The
 * constructor keeps the sub-message only when it is present. ToString formats the position with
 * the ConvertToString extension, under the label chunk_position, for the enabled log. A missing
 * sub-message makes both methods throw.
 */
using System;
using Planet.Service.Network;
using Planet.Tools.Extensions;

namespace Planet.Model.Network.Protobuf.Event
{
  internal class TeleportSucceededEvent : ProtoEvent
  {
    private readonly protocol.pTeleportSucceededEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.TELEPORT_SUCCEEDED_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }

    public TeleportSucceededEvent(protocol.pMessage message) : base(message)
    {
      protocol.pTeleportSucceededEvent pTpSuccEvent = message.teleport_succeeded_event;
      if (pTpSuccEvent != null)
        _event = pTpSuccEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessTeleportSucceededEvent(_event.player_position);
    }

    public override string ToString()
    {
      return String.Format("{0}: [chunk_position: {1}]", EventType,
        _event.player_position.ConvertToString());
    }
  }
}
