/*
 * Sends a chat message typed by the user, wrapped in Msg.chat_action under CHAT_ACTION. It is
 * valid only on the map and uses the default logging and text.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class ProtoChatAction : ProtoAction
    {
        /// <summary>
        /// The text is passed through unchanged, with no length or content checks made here.
        /// </summary>
        public ProtoChatAction(string userMessage)
        {
            var chatAction = new pChatAction()
            {
                message = userMessage
            };
            Msg.chat_action = chatAction;
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.CHAT_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.chat_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }
    }
}
