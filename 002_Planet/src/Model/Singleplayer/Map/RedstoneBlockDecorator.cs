/*
 * Redstone block decorator that notifies the neighbours of its cell about a state change, both
 * when it is placed and when it is broken.
 */
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
  public class RedstoneBlockDecorator : BlockDecorator
  {
    private readonly ISingleplayerPutBlockService _putBlockService;

    public RedstoneBlockDecorator(ISingleplayerPutBlockService putBlockService)
    {
      _putBlockService = putBlockService;
    }

    public override void OnBreakBlock(Vector3i position, byte metadata = 0)
    {
      _putBlockService.NotifyNeighborsOfStateChange(position, true);
    }

    public override void OnPutBlock(Vector3i worldPosition)
    {
      _putBlockService.NotifyNeighborsOfStateChange(worldPosition, true);
    }
  }
}
