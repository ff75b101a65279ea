/*
 * When a living entity touches redstone ore, the cell is rewritten as the lit ore id, keeping its
 * existing data. A report with isCollided false changes nothing.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
  public class RedstoneOreDecorator : BlockDecorator
  {
    private readonly IMap _map;
    private readonly ISingleplayerPutBlockService _putBlockService;

    public RedstoneOreDecorator(IMap map, ISingleplayerPutBlockService putBlockService)
    {
      _map = map;
      _putBlockService = putBlockService;
    }

    public override void OnLivingEntityCollidedWithBlock(Vector3i position, bool isCollided)
    {
      if (!isCollided)
      {
        return;
      }

      _putBlockService.PutBlockData(
        (byte) Ids.RedstoneOreLight,
        _map.GetBlockData(position).Data,
        position,
        false);
    }
  }
}
