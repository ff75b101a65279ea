/*
 * Creates typed GameObjectPool instances for soul effect views and for sound source views.
 */
using Planet.View.Audio;
using Planet.View.SFX;

namespace Planet.Tools.Pool
{
    public interface IGameObjectPoolFactory
    {
        GameObjectPool<ISoulFxView> CreateSoulFxPool();

        GameObjectPool<ISoundSourceView> CreateSoundSourcePool();
    }
}
