/*
 * Builds a shot carrying a velocity, copying each component of the Unity vector into a protocol
 * vector, and stores it in the shoot slot of Msg. It requires being on the map. It has no Logging
 * override, so the ProtoAction default applies.
 */
using UnityEngine;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
	internal class ShootAction : ProtoAction
	{
		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.SHOOT_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.shoot_action; }
		}

		public ShootAction(Vector3 shootVelocity)
		{
			var shootAction = new protocol.pShootAction
			{
				vector = new protocol.pVector
				{
					x = shootVelocity.x,
					y = shootVelocity.y,
					z = shootVelocity.z
				}
			};
			Msg.shoot_action = shootAction;
		}

		public override string ToString()
		{
			return string.Format("{0}: vector: x:{1}, y:{2}, z:{3}", ProtoMessage, Msg.shoot_action.vector.x, Msg.shoot_action.vector.y, Msg.shoot_action.vector.z);
		}

		/*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
		
		

		public override ApplicationState RequiredApplicationState
		{
			get { return ApplicationState.OnMap; }
		}
	}
}
