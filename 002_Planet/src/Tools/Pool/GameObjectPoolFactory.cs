/*
 * Creates the game-object pools for soul effects and sound sources, and each pool resolves its
 * items from the shared container.
 */
using Planet.View.Audio;
using Planet.View.SFX;
using Zenject;

namespace Planet.Tools.Pool
{
    public class GameObjectPoolFactory : IGameObjectPoolFactory
    {
        private readonly DiContainer _kernel;

        public GameObjectPoolFactory(DiContainer kernel)
        {
            _kernel = kernel;
        }

        public GameObjectPool<ISoulFxView> CreateSoulFxPool()
        {
            // Starts empty and caches up to 10 idle effects.
            return new GameObjectPool<ISoulFxView>(_kernel, 0, 10);
		}
		
        public GameObjectPool<ISoundSourceView> CreateSoundSourcePool()
        {
            // Resolves 3 sources right away and caches up to 20 idle ones.
            return new GameObjectPool<ISoundSourceView>(_kernel, 3, 20);
        }
    }
}
