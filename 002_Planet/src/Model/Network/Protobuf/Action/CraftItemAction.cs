/*
 * Sends a CRAFT_ITEM_ACTION that asks to craft by recipe id, only on the map. The constructor
 * stores the id in the shared Msg, and ToString prints it for the enabled logging. The id is not
 * checked against any recipe list here.
 */
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
  public class CraftItemAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CRAFT_ITEM_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.craft_item_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    public CraftItemAction(int recipeId)
    {
      var craftAction = new protocol.pCraftItemAction
      {
        recipe_id = recipeId
      };
      Msg.craft_item_action = craftAction;
    }

    public override string ToString()
    {
      return string.Format("{0}: [recipe_id:{1}]", ProtoMessage, Msg.craft_item_action.recipe_id);
    }
  }
}
