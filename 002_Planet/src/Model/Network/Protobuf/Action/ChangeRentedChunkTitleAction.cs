/*
 * Sends a SET_CHUNK_TITLE_ACTION that gives a rented chunk a new title, only from the map. The
 * constructor converts the chunk's X and Z into a protocol chunk position and stores it with the
 * title in the shared Msg. There is no ToString override, so log output comes from the inherited
 * ToString.
 */
using Planet.Enums;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
  public class ChangeRentedChunkTitleAction : ProtoAction
  {
    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.SET_CHUNK_TITLE_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.set_chunk_title_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    public ChangeRentedChunkTitleAction(Vector2i position, string title)
    {
      var chunkPosition =new protocol.pChunkPosition
      {
        x = position.X,
        z = position.Z
      };
      var rentalFeeAction = new protocol.pSetChunkTitleAction
      {
        chunk_position = chunkPosition,
        title = title
      };
      Msg.set_chunk_title_action = rentalFeeAction;
    }
  }
}
