/*
 * Sends a CHANGE_PASSWORD_ACTION with the old and new password, from the main menu or the map. The
 * constructor stores both strings in the shared Msg exactly as given.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  public class ChangePasswordAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CHANGE_PASSWORD_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.change_password_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
    }

    public ChangePasswordAction(String oldPassword, String newPassword)
    {
      var changePasswordAction = new protocol.pChangePasswordAction
      {
        old_password = oldPassword,
        new_password = newPassword
      };
      Msg.change_password_action = changePasswordAction;
    }

    /// <summary>
    /// Both passwords are replaced with *** so that the enabled logging never writes either value
    /// through this method.
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0}: [oldPassword: {1}, newPassword: {2}]", ProtoMessage,
        "***", "***");
    }
  }
}
