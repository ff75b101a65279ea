/*
 * Decorator that, whenever its block is put, asks the mob spawner to try a spawn at that world
 * position; whether a spawn happens is left to the spawner.
 */
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
    public class MobSpawnerBlockDecorator : BlockDecorator
    {
        private readonly IPutBlockMobSpawner _putBlockMobSpawner;

        public MobSpawnerBlockDecorator(IPutBlockMobSpawner putBlockMobSpawner)
        {
            _putBlockMobSpawner = putBlockMobSpawner;
        }

        public override void OnPutBlock(Vector3i worldPosition)
        {
            _putBlockMobSpawner.TryToSpawn(worldPosition);
        }
    }
}
