/*
 * Holds the protocol settings object and applies a newly received protocol settings message to it.
 */
using protocol;

namespace Planet.Model.Options
{
	public interface ISetupProtocolSettingsUpdater
	{
		IInitializableSetupProtocolSettings ProtocolSettings { get; }

		void Update(pProtocolSettings protocolSettings);
	}
}
