/*
 * Sends a CHANGE_FRIEND_PERMISSIONS_ACTION that sets the permission value for one friend, from the
 * main menu or the map. The constructor puts the friend id and the permissions integer into the
 * shared Msg. Unlike most actions here, it does not override Logging, so it keeps the base class
 * default.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  public class ChangeFriendPermissionsAction : ProtoAction
  {
    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CHANGE_FRIEND_PERMISSIONS_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.change_friend_permissions_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
    }

    /// <summary>
    /// Both values are forwarded unchanged.
    /// </summary>
    public ChangeFriendPermissionsAction(Int64 friendId, Int32 permissions)
    {
      var changePasswordAction = new protocol.pChangeFriendPermissionsAction
      {
        friend_id = friendId,
        permissions = permissions
      };
      Msg.change_friend_permissions_action = changePasswordAction;
    }

    public override string ToString()
    {
      return string.Format("{0}: friendId:{1} permissions: {2}]", ProtoMessage,
        Msg.change_friend_permissions_action.friend_id, Msg.change_friend_permissions_action.permissions);
    }
  }
}
