/*
 * Decorators for two blocks that hang on a neighbour. The lever notifies the neighbours of its own
 * cell and of the cell its metadata points to. It does so when it is activated, and when it is
 * broken while bit 0x8 of its metadata is set. When a neighbour is removed, the lever drops only
 * if that neighbour's direction leads back to it. The lily pad drops only when the direction is
 * Up.
 */
using System.Linq;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Environment;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{

  public class LeverBlockDecorator : BlockDecorator
  {
    private readonly ISingleplayerPutBlockService _putBlockService;

    public LeverBlockDecorator(ISingleplayerPutBlockService putBlockService)
    {
      _putBlockService = putBlockService;
    }

    public override void OnBlockActivated(IMap map, Vector3i position, byte metadata = 0)
    {
      _putBlockService.NotifyNeighborsOfStateChange(position, true);
      // The second notification targets the cell the lever's metadata points to, so blocks around
      // its support also hear the change.
      _putBlockService.NotifyNeighborsOfStateChange(position + Block.GetDirection(metadata), true);
    }

    public override void OnBreakBlock(Vector3i position, byte metadata = 0)
    {
      if ((metadata & 0x8) == 0)
      {
        return;
      }
      _putBlockService.NotifyNeighborsOfStateChange(position, true);
      _putBlockService.NotifyNeighborsOfStateChange(position + Block.GetDirection(metadata), true);
    }

    public override pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
    {
      Vector3i neighbourPos = position + direction;
      var neighbourData = map.GetBlockData(neighbourPos);
      var neighbour = map.GetBlock(neighbourData.Id);

      // Attached means the neighbour's own metadata direction leads back here, for example a
      // neighbour at position+direction whose direction is the inverse of direction.
      bool isAttached = neighbourPos + neighbour.GetDirection(neighbourData.Metadata) == position ;

      var itemStack = GetDropBlocks(0).FirstOrDefault();

      if (itemStack == null)
      {
        SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
      }

      // The missing-stack error is only logged; an unattached lever returns null either way.
      if (!isAttached)
      {
        return null;
      }

      return itemStack;
    }
  }

  public class LilypadBlockDecorator : BlockDecorator
  {
    public override pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
    {
      // Any direction other than Up drops nothing, before the drop list is even read.
      if (direction != Vector3i.Up)
      {
        return null;
      }

      var itemStack = GetDropBlocks(0).FirstOrDefault();
      if (itemStack == null)
      {
        SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
      }
      return itemStack;
    }
  }
}
