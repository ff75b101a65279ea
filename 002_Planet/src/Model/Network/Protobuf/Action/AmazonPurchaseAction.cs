/*
 * Wraps a store purchase receipt in an outgoing AMAZON_INAPP_ACTION message. The constructor
 * stores the receipt in a sub-message on the shared Msg object. The overridden properties tell the
 * base class which message type and sub-message to send, that the action is logged, and which
 * application states allow it.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  internal class AmazonPurchaseAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.AMAZON_INAPP_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.amazon_inapp_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
    }

    public AmazonPurchaseAction(String receipt)
    {
      Msg.amazon_inapp_action = new protocol.pAmazonInappAction
      {
        receipt = receipt
      };
    }

    public override string ToString()
    {
      return string.Format("{0} [receipt={1}]", ProtoActionType, Msg.amazon_inapp_action.receipt);
    }
  }
}
