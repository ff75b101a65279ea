/*
 * Sends an empty DISCONNECT_ACTION. IsHumanAction is overridden to return false.
 * RequiredApplicationState lists the Connected, Account, MainMenu and OnMap flags, the widest set
 * among these actions.
 */
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  class DisconnectAction : ProtoAction
  {
    public override bool IsHumanAction
    {
      get { return false; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.DISCONNECT_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.disconnect_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get
      {
        return ApplicationState.Connected | ApplicationState.Account | ApplicationState.MainMenu |
               ApplicationState.OnMap;
      }
    }

    public DisconnectAction()
    {
      var action = new protocol.pDisconnectAction();
      Msg.disconnect_action = action;
    }
  }
}
