/*
 * Sends a CONSUME_HAND_ITEM_ACTION with an empty body, only from the map. The message carries no
 * fields, so the action is identified by its type alone. The class turns on logging but has no
 * ToString override.
 */
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  class ConsumeHandItemAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CONSUME_HAND_ITEM_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.consume_hand_item_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    public ConsumeHandItemAction()
    {
      var consumeHandItemAction = new protocol.pConsumeHandItemAction();
      Msg.consume_hand_item_action = consumeHandItemAction;
    }
  }
}
