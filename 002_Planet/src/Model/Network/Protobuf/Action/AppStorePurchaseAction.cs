/*
 * Wraps a store purchase receipt in an outgoing APP_STORE_INAPP_ACTION message that can be sent
 * from the main menu or the map. The constructor stores the receipt on the shared Msg. ToString
 * prints the receipt in full for the logging that the Logging override enables.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  internal class AppStorePurchaseAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.APP_STORE_INAPP_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.app_store_inapp_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
    }

    public AppStorePurchaseAction(String receipt)
    {
      Msg.app_store_inapp_action = new protocol.pAppStoreInappAction
      {
        receipt = receipt
      };
    }

    public override string ToString()
    {
      return string.Format("{0} [receipt={1}]", ProtoActionType, Msg.app_store_inapp_action.receipt);
    }
  }
}
