/*
 * Builds the handshake that describes the client and stores it in the setup-protocol slot of Msg.
 * It carries the requested protocol version, a platform string, the client version, the locale,
 * the device memory and a CPU summary. The platform string comes from the operating system and
 * device model, computed once per type and reused. The action requires only the Connected state
 * and is logged.
 */
using UnityEngine;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
	internal class SetupProtocolAction : ProtoAction
	{
		//===========================  PRIVATE AND PROTECTED VARIABLES AND PROPERTIES  ==========================

		// Cache platform ID
		static private readonly string PlatformId = SystemInfo.operatingSystem + " " + SystemInfo.deviceModel;


		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.SETUP_PROTOCOL_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.setup_protocol_action; }
		}

		//===========================  PRIVATE AND PROTECTED METHODS AND FUNCTIONS  ==========================

		// Get the requested protocol version.
		private int GetProtocolVersion()
		{
			// Reads the version back by casting ProtoMessage, which works because ProtoMessage
			// returns the setup-protocol field built in the constructor.
			return ((protocol.pSetupProtocolAction)ProtoMessage).protocol_version;
		}

		//===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

		public SetupProtocolAction(int protocolVersion = 1)
		{
			// The protocol version defaults to 1, and the bundle id and market are fixed strings.
			// cpu_info joins core count, frequency and processor type with slashes; for example, 4
			// cores at 1800 give "4/1800/" followed by the type.
			var setProtAction = new protocol.pSetupProtocolAction
			{
				protocol_version = protocolVersion,
				app_platform = PlatformId,
				app_version = Enums.Constants.ClientVersion.ToString(),
				locale = Tools.Tools.LocalePrefix,
				bundle_id = "com.weldetix.plntcrft",
				market = "GooglePlay",
				memory_size_mb = SystemInfo.systemMemorySize,
				cpu_info = SystemInfo.processorCount + "/" + SystemInfo.processorFrequency + "/" + SystemInfo.processorType
			};

			Msg.setup_protocol_action = setProtAction;
		}

		public override string ToString()
		{
			// Memory size, locale, market and CPU info are not printed.
			return string.Format("{0}: [protocol_version:{1}, bundle_id:{2}, app_version:{3}, app_platform:{4}", ProtoMessage,
								 GetProtocolVersion(), Msg.setup_protocol_action.bundle_id, Msg.setup_protocol_action.app_version,
								 Msg.setup_protocol_action.app_platform);
		}

		/*
		==============================
		||		PUBLIC INTERFACE	||
		==============================
		*/
		public override ApplicationState RequiredApplicationState
		{
			get { return ApplicationState.Connected; }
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
