/*
 * Buys an item from a shop, identified by shop id, shop item id and a shop version. The action is
 * logged and allowed in MainMenu or OnMap.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class PurchaseAction : ProtoAction
    {
        /// <summary>
        /// quantity uses int.MinValue to mean not given, and only other values are written. For
        /// example, quantity 5 is sent as 5, while the default leaves the field unset.
        /// </summary>
        public PurchaseAction(int shopId, long shopItemId, int shopVersion, int quantity = int.MinValue)
        {
            var requestData = new pPurchaseAction
            {
                shop_id = shopId,
                shop_item_id = shopItemId,
                shop_version = shopVersion
            };
            if (quantity != int.MinValue)
            {
                requestData.quantity = quantity;
            }
            Msg.purchase_action = requestData;
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.PURCHASE_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.purchase_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu | ApplicationState.OnMap; } }

        public override string ToString()
        {
            // When quantity was never set, the printed value is whatever the generated class
            // reports for an unset field.
            return string.Format("{0}: [shop_id:{1}, shop_item_id:{2}, shop_version:{3}, quantity:{4}]", ProtoActionType, Msg.purchase_action.shop_id, Msg.purchase_action.shop_item_id, Msg.purchase_action.shop_version, Msg.purchase_action.quantity);
        }
    }
}
