/*
 * Builds a suicide message with no fields and stores it in the suicide slot of Msg. It is allowed
 * only on the map and is logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
	public class SuicideAction : ProtoAction
	{
		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.SUICIDE_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.suicide_action; }
		}

		public SuicideAction()
		{
			var suicideAction = new protocol.pSuicideAction ();
			Msg.suicide_action = suicideAction;
		}

		/*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
		public override ApplicationState RequiredApplicationState
		{
			get
			{
				return ApplicationState.OnMap;
			}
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
