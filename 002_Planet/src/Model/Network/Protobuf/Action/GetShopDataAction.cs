/*
 * Requests the contents of one shop by its numeric id and stores the request in
 * Msg.get_shop_data_action. The required state combines the MainMenu and OnMap flags.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class GetShopDataAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.GET_SHOP_DATA_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.get_shop_data_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu | ApplicationState.OnMap; } }

        /// <summary>
        /// shopId is sent unchanged, with no check made here.
        /// </summary>
        public GetShopDataAction(int shopId)
        {
            Msg.get_shop_data_action = new pGetShopDataAction
            {
                shop_id = shopId,
            };
        }
    }
}
