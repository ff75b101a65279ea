/*
 * Protocol settings that are filled from a protocol settings message through Initialize and that
 * can be released.
 */
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Options
{
	public interface IInitializableSetupProtocolSettings : ISetupProtocolSettings, IReleasable
	{
		void Initialize(pProtocolSettings protocolSettings); 
	}
}
