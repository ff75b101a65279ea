/*
 * Builds a teleport request and stores it in the teleport slot of Msg; the constructor used
 * decides whether it targets home, a player or a chunk. ToString checks which target field is
 * filled in order to describe the request. The action requires being on the map and is logged.
 */
using Planet.Enums;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
	public class TeleportAction : ProtoAction
	{
		
		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.TELEPORT_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.teleport_action; }
		}

		/// <summary>
		/// A call with a single bool binds here rather than to the two-parameter overload, because
		/// C# prefers the candidate that needs no default arguments. This is the only constructor
		/// that sets to_home.
		/// </summary>
		public TeleportAction(bool ignoreTimeLimit)
		{
			 
			var teleportAction = new protocol.pTeleportAction
			{
				ignores_time_limit = ignoreTimeLimit,
				to_home = true
			};

			Msg.teleport_action = teleportAction;
		}

        /// <summary>
        /// Reached only when both arguments are given explicitly; it sets no target field.
        /// </summary>
        public TeleportAction(bool ignoreTimeLimit, bool needsWritableChunks = false)
        {

            var teleportAction = new protocol.pTeleportAction
            {
                ignores_time_limit = ignoreTimeLimit,
                needs_writable_chunk = needsWritableChunks
            };

            Msg.teleport_action = teleportAction;
        }

        public TeleportAction(long playerId, bool ignoreTimeLimit = false)
		{

			var teleportAction = new protocol.pTeleportAction
			{
				target_user_id = playerId
			};

			Msg.teleport_action = teleportAction;
			// Setting the flag after storing the message still reaches it, since Msg refers to the
			// same message object.
			teleportAction.ignores_time_limit = ignoreTimeLimit;
		}

		public TeleportAction(Vector2i chunkPosition, bool ignoreTimeLimit = false)
		{
			var pChunkPosition = new protocol.pChunkPosition { x = chunkPosition.X, z = chunkPosition.Z };

			var teleportAction = new protocol.pTeleportAction
			{
				target_chunk_position = pChunkPosition,
				ignores_time_limit = ignoreTimeLimit
			};

			Msg.teleport_action = teleportAction;
		}

		/// <summary>
		/// Generates the logging message for the popup. Null object reference checks 
		/// since the object is instantiated in several different ways
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			//check up which field is filled on the protocol to debug properly
			if (Msg.teleport_action.target_user_idSpecified)
			{
				// Player teleports are recognised by the specified flag on target_user_id, which
				// is checked before the chunk target.
				return string.Format("{0} [target_user_id={1}, ignore_time_limit={2}]", ProtoActionType, Msg
					.teleport_action.target_user_id, Msg.teleport_action.ignores_time_limit);
			}
			if (Msg.teleport_action.target_chunk_position != null)
			{
				return string.Format("{0} [target_chunk_position={1}, ignore_tile_limit={2}]", ProtoActionType,
					Msg.teleport_action.target_chunk_position.ConvertToString(), Msg
						.teleport_action.ignores_time_limit);
			}
			// Home teleports and requests from the two-flag constructor end here, printing only
			// the action type.
			return string.Format("{0}", ProtoActionType);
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

        public override bool Logging
		{
			get
			{
				return true;
			}
		}
   }
}
