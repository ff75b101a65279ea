/*
 * Forwards an in-app purchase receipt string in Msg.google_play_inapp_action. The action is logged
 * and allowed in either the MainMenu or the OnMap state.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class GooglePlayPurchaseAction : ProtoAction
    {
        /// <summary>
        /// The receipt is passed through as an opaque string; nothing here parses or checks it.
        /// </summary>
        public GooglePlayPurchaseAction(string receipt)
        {
            Msg.google_play_inapp_action = new pGooglePlayInappAction
            {
                receipt = receipt
            };
        }

        public override bool Logging
        {
            get { return true; }
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.GOOGLE_PLAY_INAPP_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.google_play_inapp_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu | ApplicationState.OnMap; } }

        public override string ToString()
        {
            // The log text includes the full receipt value.
            return string.Format("{0} [receipt={1}]", ProtoActionType, Msg.google_play_inapp_action.receipt);
        }
    }
}
