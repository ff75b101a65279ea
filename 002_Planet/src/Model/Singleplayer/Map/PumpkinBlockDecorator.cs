/*
 * Crop decorator whose placement also asks the mob spawner to try a spawn at the new position. Its
 * OnPutBlock does not call the base version.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Environment;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
  internal class PumpkinBlockDecorator : CropsBlockDecorator
  {
    private readonly IPutBlockMobSpawner _putBlockMobSpawner;

    /// <summary>
    /// The arguments reach the crop base in a different order than they are received here.
    /// </summary>
    public PumpkinBlockDecorator(
      IMap map,
      ISingleplayerPutBlockService putBlockService,
      ISunLightService sunLightService,
      IBlockDecoratorSet blockSet,
      IPutBlockMobSpawner putBlockMobSpawner
    )
      : base(map, sunLightService, putBlockService, blockSet)
    {
      _putBlockMobSpawner = putBlockMobSpawner;
    }

    public override void OnPutBlock(Vector3i worldPosition)
    {
      _putBlockMobSpawner.TryToSpawn(worldPosition);
    }
  }
}
