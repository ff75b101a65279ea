using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    /// <summary>
    /// Asks for the players on the current map; the answer is a player list event.
    /// </summary>
    public class ListPlayersAction : ProtoAction
    {
        public ListPlayersAction()
        {
            Msg.list_players_action = new pListPlayersAction();
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.LIST_PLAYERS_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.list_players_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }
    }
}
