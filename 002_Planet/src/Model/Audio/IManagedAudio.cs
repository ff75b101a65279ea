/*
 * Common base for audio groups that release their loaded clips through UnloadResources.
 */
namespace Planet.Model.Audio
{
	public interface IManagedAudio
	{
		void UnloadResources();
	}
}
