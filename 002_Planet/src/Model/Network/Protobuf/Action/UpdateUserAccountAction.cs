/*
 * Builds a partial account update: each field is copied into the message only when its argument
 * carries a value, so arguments without a value leave that field untouched. The result is stored
 * in the update-account slot of Msg. The action is allowed in the main menu or on the map, and it
 * is logged.
 */
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class UpdateUserAccountAction : ProtoAction
    {
        //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

        public UpdateUserAccountAction(string nickname, long? skin, string fcmId, Gender gender, int age, bool? isAway, string language)
        {
	        var updateUserAccountAction = new protocol.pUpdateUserAccountAction();

			// An age of 0 or below means no age is written.
			if (age > 0)
				updateUserAccountAction.age = age;
	        if (gender != Gender.NotSpecified)
	        {
		        // Gender is sent as a boolean: true for Male and false for any other specified
		        // gender. NotSpecified skips the field.
		        updateUserAccountAction.gender = gender == Gender.Male;
	        }
			// Skin and isAway are written only when they have a value, and then the given value is
			// stored as is.
			if (skin != null)
				updateUserAccountAction.skin = skin ?? 0;

			if (!string.IsNullOrEmpty(nickname))
                updateUserAccountAction.nickname = nickname;

            if (!string.IsNullOrEmpty(fcmId))
                updateUserAccountAction.fcm_id = fcmId;

            if (!string.IsNullOrEmpty(language))
                updateUserAccountAction.language = language;

            if (isAway != null)
                updateUserAccountAction.is_away = isAway ?? false;

            Msg.update_user_account_action = updateUserAccountAction;
        }

        public override string ToString()
        {
            // Prints these fields whether or not the constructor set them; the nickname is not
            // included.
            return string.Format("{0}: [age:{1}, gender: {2}, skin: {3}, fcm_id: {4}, is_away:{5}, language: {6}]", ProtoMessage,
                Msg.update_user_account_action.age, Msg.update_user_account_action.gender, Msg.update_user_account_action.skin, Msg.update_user_account_action.fcm_id, Msg.update_user_account_action.is_away, Msg.update_user_account_action.language);
        }

        /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.UPDATE_USER_ACCOUNT_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.update_user_account_action; }
        }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

    }
}
