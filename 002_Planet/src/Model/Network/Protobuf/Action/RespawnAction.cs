/*
 * Builds a respawn request whose single flag chooses respawning at home, and stores it in the
 * respawn slot of Msg. It requires being on the map and is logged, but it has no ToString override
 * of its own.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
	internal class RespawnAction : ProtoAction
	{
		/*
		==============================
		==				    		==
		==		PUBLIC		    	==
		==						 	==
		==============================
		*/

		public RespawnAction(Boolean atHome)
		{
			var rA = new protocol.pRespawnAction();
			rA.at_home = atHome;

			Msg.respawn_action = rA;
		}

		/*
		==============================
		||		PUBLIC INTERFACE	||
		==============================
		*/

		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.RESPAWN_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.respawn_action; }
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
