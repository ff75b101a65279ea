/*
 * Sends a CHANGE_ARMOR_ACTION that carries one inventory slot index and is valid only on the map.
 * The constructor writes the index to the shared Msg, and ToString prints it for the logging that
 * the Logging override turns on.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  public class ChangeArmorAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CHANGE_ARMOR_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.change_armor_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    /// <summary>
    /// The slot is sent as given, with no range check here.
    /// </summary>
    public ChangeArmorAction(Int32 sourceSlot)
    {
      var changeArmorAction = new protocol.pChangeArmorAction
      {
        source_slot = sourceSlot
      };
      Msg.change_armor_action = changeArmorAction;
    }


    public override string ToString()
    {
      return string.Format("{0}: source_slot:{1}]", ProtoMessage, Msg.change_armor_action.source_slot);
    }
  }
}
