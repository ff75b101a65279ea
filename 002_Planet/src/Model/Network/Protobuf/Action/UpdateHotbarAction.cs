/*
 * Builds a hotbar update from a sequence of integers, appended in order to the update-hotbar slot
 * of Msg. It is allowed only on the map and is logged.
 */
using System.Collections.Generic;
using Planet.Enums;
using System;
using System.Linq;

namespace Planet.Model.Network.Protobuf.Action
{
	internal class UpdateHotbarAction : ProtoAction
	{
		/*
		==============================
        ==				    		==
        ==		PUBLIC		    	==
        ==						 	==
        ==============================
        */

		public UpdateHotbarAction(IEnumerable<int> hotBar)
		{
			var sAction = new protocol.pUpdateHotbarAction();
			sAction.hotbar.AddRange(hotBar);

			Msg.update_hotbar_action = sAction;
		}

		public override string ToString()
		{
			// Example: a hotbar of 3, 0 and 7 prints as "3;0;7" after the message.
			return string.Format("{0}: [hotbar:{1}]", ProtoMessage,
				string.Join(";", Msg.update_hotbar_action.hotbar.Select(h => h.ToString()).ToArray()));
		}
		/*
		==============================
		||		PUBLIC INTERFACE	||
		==============================
		*/
		 

		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.UPDATE_HOTBAR_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.update_hotbar_action; }
		}

		public override ApplicationState RequiredApplicationState
		{
			get { return ApplicationState.OnMap; }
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
