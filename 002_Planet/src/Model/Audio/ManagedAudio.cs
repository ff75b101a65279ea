/*
 * Base for audio sources whose loaded clips can be released through UnloadResources.
 */
namespace Planet.Model.Audio
{
    public abstract class ManagedAudio : IManagedAudio
    {
        public abstract void UnloadResources();
    }
}
