/*
 * Redstone torch that switches between its on and off ids each tick, depending on whether the
 * block it hangs on is powered on the face turned toward it. A per-position Toggle limits flicker.
 * Each switch off costs one of eight lives and restarts a tick count. A torch with no lives left
 * stays off until more than twelve of its own ticks pass without a switch off, which refills it.
 * Switching, placing and breaking a lit torch notify its cell and every adjacent cell.
 */
using System.Collections.Generic;
using System.Linq;

using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;

using protocol;

namespace Planet.Model.Singleplayer.Map
{
  public class RedstoneTorchDecorator : BlockDecorator, IBlockDynamic
  {
    private readonly IMap _map;
    private readonly ISingleplayerPutBlockService _putBlockService;

    /// <summary>
    /// Burn-out counters per torch position; an entry is created on the first tick at a position
    /// and kept after that.
    /// </summary>
    private readonly Dictionary<Vector3i, Toggle> _toggles = new Dictionary<Vector3i, Toggle>();

    public RedstoneTorchDecorator(IMap map, ISingleplayerPutBlockService putBlockService)
    {
      _map = map;
      _putBlockService = putBlockService;
    }

    public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
    {
      var currentPositionBlock = _map.GetBlockData(pos);
      var toggleShouldBeOff = ShouldBeOff(pos, currentPositionBlock.Metadata);

      // The first tick at a position only creates its counter. After that, every tick is counted,
      // so a burned-out torch also gets refilled in time.
      if (!_toggles.ContainsKey(pos))
      {
        _toggles.Add(pos, new Toggle());
      }
      else
      {
        _toggles[pos].ElapsedTicks++;
      }

      // Reset pass over all torches: any whose count is above MaxLifeTime * 1.5 = 12 gets full
      // lives again. A count grows only on ticks at its own position.
      var currentTogglesPosition = _toggles.Keys.ToList();

      for (var i = 0; i < currentTogglesPosition.Count; i++)
      {
        var position = currentTogglesPosition[i];

        if (_toggles[position].ElapsedTicks <= Toggle.MaxLifeTime * 1.5f)
        {
          continue;
        }

        _toggles[position].ElapsedTicks = 0;
        _toggles[position].LifeTime = Toggle.MaxLifeTime;
      }

      if (currentPositionBlock.Id == (byte)Ids.RedstoneTorchOn)
      {
        if (toggleShouldBeOff)
        {
          _putBlockService.PutBlockData((byte)Ids.RedstoneTorchOff, currentPositionBlock.Metadata, pos, false);

          NotifyNeighbors(pos);

          // Runs after the switch, so eight switches off with no gap above twelve ticks bring
          // LifeTime to 0.
          CheckIsBurnedOut(pos, true);
        }
      }
      else if (currentPositionBlock.Id == (byte)Ids.RedstoneTorchOff)
      {
        // A burned-out torch stays off even when its support is no longer powered.
        if (!toggleShouldBeOff && !CheckIsBurnedOut(pos, false))
        {
          _putBlockService.PutBlockData((byte)Ids.RedstoneTorchOn, currentPositionBlock.Metadata, pos, false);

          NotifyNeighbors(pos);
        }
      }

      return new List<Vector3i> { pos };
    }

    public override void OnBreakBlock(Vector3i position, byte metadata = 0)
    {
      // Checks the decorator's block id, not the map cell, so only the lit-torch decorator
      // notifies.
      if (Block.Id != (byte)Ids.RedstoneTorchOn)
      {
        return;
      }
      NotifyNeighbors(position);
    }

    public override void OnPutBlock(Vector3i worldPosition)
    {
      if (Block.Id != (byte)Ids.RedstoneTorchOn)
      {
        return;
      }
      NotifyNeighbors(worldPosition);
    }

    public override pItemStack GetDropBlocksAfterNeighborRemove(IMap map, Vector3i position, Vector3i direction)
    {
      // A Down neighbour never causes a drop; other neighbours cause one only if their direction
      // leads back to this torch.
      if (direction == Vector3i.Down)
      {
        return null;
      }

      var neighbourPos = position + direction;
      var neighbourData = map.GetBlockData(neighbourPos);
      var neighbour = map.GetBlock(neighbourData.Id);

      var isAttached = (neighbourPos + neighbour.GetDirection(neighbourData.Metadata)) == position;

      var itemStack = GetDropBlocks(0).FirstOrDefault();

      if (itemStack == null)
      {
        SLogger.LogError("GetDropBlocksAfterNeighborRemove - itemStack == null, but it's shouldn't be happen! ");
      }

      return isAttached ? itemStack : null;
    }

    /// <summary>
    /// With turnOff, a torch already at zero lives is refilled before losing one, and its tick
    /// count restarts. Without turnOff, it only reports whether the lives are used up.
    /// </summary>
    private bool CheckIsBurnedOut(Vector3i position, bool turnOff)
    {
      if (turnOff)
      {
        if (_toggles[position].IsBurnedOut)
        {
          _toggles[position].LifeTime = Toggle.MaxLifeTime;
        }
        _toggles[position].ElapsedTicks = 0;
        _toggles[position].LifeTime -= 1;
      }

      return _toggles[position].IsBurnedOut;
    }

    /// <summary>
    /// Notifying every adjacent cell as well as the torch's own cell carries the change to blocks
    /// two steps away.
    /// </summary>
    private void NotifyNeighbors(Vector3i position)
    {
      _putBlockService.NotifyNeighborsOfStateChange(position, true);
      for (var i = 0; i < Vector3i.Directions.Length; i++)
      {
        _putBlockService.NotifyNeighborsOfStateChange(position + Vector3i.Directions[i], true);
      }
    }

    /// <summary>
    /// The support cell comes from the metadata direction, and its face pointing back at the torch
    /// (the inverse direction) is tested for power.
    /// </summary>
    private bool ShouldBeOff(Vector3i position, byte metadata)
    {
      var direction = Block.GetDirection(metadata);
      var turnOffVector = ((Vector3i)direction);
      var turnOffBlockPosition = position + turnOffVector;
      var powerFace = direction.Inverse();
      return _putBlockService.IsSidePowered(turnOffBlockPosition, powerFace);
    }
  }

  /// <summary>
  /// Mutable per-torch counters: LifeTime starts at MaxLifeTime, and the torch counts as burned out
  /// at exactly 0.
  /// </summary>
  internal class Toggle
  {
    public const int MaxLifeTime = 8;
    public int ElapsedTicks;
    public bool IsBurnedOut => LifeTime == 0;

    public int LifeTime = MaxLifeTime;
  }
}
