/*
 * Simulates flowing liquid one cell and one tick at a time. Metadata is a level: 0 is a source,
 * each sideways step adds one up to MaxDistance, and 8 marks liquid that Drain put into the cell
 * below. UpdateTick calls UpdateLiquid, which lowers or removes a cell that lost its feed, or else
 * calls BuildNeighborLiquidBlocks. That method falls straight down when it can. Otherwise it runs
 * a breadth-first search over the same layer (CalculateSpread) to find nearby drop-offs and sends
 * liquid only toward the nearest ones (GetDirections). The search and result collections are
 * fields that each call clears and reuses.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using UnityEngine;
using Planet.Service.Environment;
using protocol;

#endregion

namespace Planet.Model.Singleplayer.Map
{
  public abstract class LiquidBlockDecorator : BlockDecorator, IBlockDynamic
  {
    /// <summary>
    /// Drains whose level is above this do not steer the flow, and the liquid then spreads in every
    /// direction.
    /// </summary>
    private const int DirectFlowDistance = 5;

    private readonly IBlockDecoratorSet _blockSet;
    /// <summary>
    /// Drop-off cells found by CalculateSpread, keyed by position with their level and previous
    /// cell; _liquidSpread holds every visited cell the same way.
    /// </summary>
    private readonly Dictionary<Vector3i, PathData> _drains = new Dictionary<Vector3i, PathData>();
    private readonly Dictionary<Vector3i, PathData> _liquidSpread = new Dictionary<Vector3i, PathData>();
    private readonly List<Vector2i> _neighbourDirections = new List<Vector2i>(Vector2i.Directions.Length);
    private readonly Queue<Vector3i> _queue = new Queue<Vector3i>();

    /// <summary>
    /// Ids that flowing liquid may overwrite; the constructor adds this liquid's own two ids.
    /// </summary>
    private readonly HashSet<byte> _replacebleBlockIds = new HashSet<byte>
    {
      ((byte) Ids.Air),
      ((byte) Ids.Flowers),
      ((byte) Ids.Snow),
      ((byte) Ids.Sugar),
      ((byte) Ids.Tallgrass),
      ((byte) Ids.Tilled),
      ((byte) Ids.cropsWheat),
      ((byte) Ids.DandelionFlower),
      ((byte) Ids.BlueFlower),
      ((byte) Ids.RedFlower),
      ((byte) Ids.BrownMushroomFlower),
      ((byte) Ids.LilyPad),
      ((byte) Ids.TorchWet),
      ((byte) Ids.TorchWet1)
    };

    /// <summary>
    /// Cells written by ReplaceBlock in the current BuildNeighborLiquidBlocks call. That method
    /// returns this set itself and clears it on its next call, so a caller must use the result
    /// before this decorator ticks again.
    /// </summary>
    protected readonly HashSet<Vector3i> BuiltLiquidPositions = new HashSet<Vector3i>();

    protected readonly IMap Map;
    protected readonly ISingleplayerPutBlockService PutBlockService;
    protected readonly ITickBlocksService TickBlocksService;
    /// <summary>
    /// A fed cell at this level spreads no further sideways, and an unfed one is removed instead of
    /// lowered.
    /// </summary>
    protected int MaxDistance = 7;

    protected LiquidBlockDecorator(
      IMap map,
      ITickBlocksService tickBlocksService,
      ISingleplayerPutBlockService putBlockService,
      IBlockDecoratorSet blockSet
    )
    {
      Map = map;
      TickBlocksService = tickBlocksService;
      PutBlockService = putBlockService;
      _blockSet = blockSet;

      // LiquidId and StillLiquidId are abstract and are read here in the base constructor, before
      // a subclass constructor body runs, so their overrides cannot rely on fields set in that
      // body.
      if (!_replacebleBlockIds.Contains(LiquidId))
      {
        _replacebleBlockIds.Add(LiquidId);
      }
      if (!_replacebleBlockIds.Contains(StillLiquidId))
      {
        _replacebleBlockIds.Add(StillLiquidId);
      }
    }

    protected abstract byte LiquidId { get; }
    protected abstract byte StillLiquidId { get; }

    /// <summary>
    /// Returns all cells that should be rendered.
    /// </summary>
    public IEnumerable<Vector3i> UpdateTick(Vector3i worldPos, bool isSurvival)
    {
      // When UpdateLiquid returns null or nothing, the cell is rewritten with StillLiquidId,
      // keeping its data and both light values, and is reported as the only changed cell.
      var processedPositions = UpdateLiquid(worldPos, isSurvival);
      if (processedPositions == null || !processedPositions.Any())
      {
        // put staying water block if after state change there are not any changes
        var blockData = Map.GetBlockData(worldPos);
        var stayingWaterBlockData = new BlockData(StillLiquidId, blockData.Data, blockData.SkyLight, blockData.BlockLight);
        Map.SetBlockData(stayingWaterBlockData, worldPos);
        return new[] {worldPos};
      }

      return processedPositions;
    }

    /// <summary>
    /// Default fall: flowing liquid at level 8 goes into the cell below, and only that cell is
    /// returned. It is virtual, like ReplaceBlock, so subclasses can react to the block found
    /// there.
    /// </summary>
    protected virtual IEnumerable<Vector3i> Drain(BlockData currentBlock, BlockData nearBlock, Vector3i drainPos)
    {
      PutBlockService.PutBlockData(LiquidId, 8, drainPos, false);
      return new[] {drainPos};
    }

    /// <summary>
    /// In survival the replaced block drops as an item first. The break notice and removal come
    /// before the new liquid is put, and each written cell is recorded in BuiltLiquidPositions.
    /// </summary>
    protected virtual void ReplaceBlock(
      BlockData currentBlock,
      BlockData nearBlock,
      Vector3i nearPos,
      int newBlockMetaData,
      bool isSurvival)
    {
      if (isSurvival)
      {
        var droppedBlock = _blockSet[nearBlock.Id];
        PutBlockService.CreateDroppableItemFromBlock(nearPos, droppedBlock);
      }

      PutBlockService.NotifyBlockBreak(nearPos);

      PutBlockService.RemoveBlockData(nearPos, true);

      PutBlockService.PutBlockData(LiquidId, ((byte) newBlockMetaData), nearPos);

      BuiltLiquidPositions.Add(nearPos);
    }

    /// <summary>
    /// Calculates next spread of liquid.
    /// Returns positions that should be updated.
    /// </summary>
    protected virtual IEnumerable<Vector3i> UpdateLiquid(Vector3i worldPos, bool isSurvival)
    {
      var blockData = Map.GetBlockData(worldPos);

      if (blockData.Id != LiquidId && blockData.Id != StillLiquidId)
      {
        return null;
      }

      // A cell with no source flag and no feeding neighbour dries up one level per tick: 3 becomes
      // 4, and a cell at MaxDistance is removed. Its neighbours are then scheduled so the drying
      // spreads outward.
      if (!IsSource(ref blockData) && !IsHasLocalSource(worldPos))
      {
        if (blockData.Metadata == MaxDistance)
        {
          PutBlockService.RemoveBlockData(worldPos, true);
        }
        else
        {
          DecreaseLiquidLevel(blockData, worldPos);
        }

        TickBlocksService.UpdateNearBlocks(worldPos);

        return new[] {worldPos};
      }

      // IsSource treats level 8 as a source, so such a cell reaches this check. With no liquid
      // directly above, it becomes level 1 if a sideways neighbour feeds it, and is removed
      // otherwise.
      if (blockData.Metadata == 8 && !IsHasWaterfallSource(worldPos))
      {
        if (IsHasLocalSource(worldPos))
        {
          DecreaseLiquidLevel(blockData, worldPos);
        }
        else
        {
          PutBlockService.RemoveBlockData(worldPos, true);
        }
        TickBlocksService.UpdateNearBlocks(worldPos);

        return new List<Vector3i> {worldPos};
      }

      return BuildNeighborLiquidBlocks(worldPos, isSurvival);
    }

    private IEnumerable<Vector3i> BuildNeighborLiquidBlocks(Vector3i worldPos, bool isSurvival)
    {
      var currentBlockData = Map.GetBlockData(worldPos);

      Vector3i bottomPos = worldPos + Vector3i.Down;
      var bottomData = Map.GetBlockData(bottomPos);

      // Falling wins over spreading: when the cell below is replaceable, liquid only drains down,
      // or does nothing over a source, and there is no sideways spread this tick.
      if (IsCanReplace(bottomData.Id))
      {
        if (!IsSource(ref bottomData))
        {
          return Drain(currentBlockData, bottomData, bottomPos);
        }
        return null;
      }

      if (currentBlockData.Metadata == MaxDistance)
      {
        return null;
      }

      // CalculateSpread needs the start cell already in _liquidSpread. Its distance is the cell's
      // own level, so search distances are levels, not step counts.
      _liquidSpread.Clear();
      _liquidSpread.Add(worldPos, new PathData(currentBlockData.Metadata, worldPos));
      CalculateSpread(worldPos);

      IList<Vector2i> directions = GetDirections(worldPos, _drains, _liquidSpread);

      BuiltLiquidPositions.Clear();
      for (int i = 0; i < directions.Count; i++)
      {
        Vector2i direction = directions[i];
        var neighborPos = new Vector3i(worldPos.X + direction.X, worldPos.Y, worldPos.Z + direction.Z);
        BlockData neighborData = Map.GetBlockData(neighborPos);
        // A neighbour gets one level weaker than this cell: 0 gives 1, 3 gives 4, and a fallen
        // level-8 cell gives 1.
        int newMetaData = (currentBlockData.Metadata + 1) % 8;

        // Replaceable non-liquid blocks and the other liquid are overwritten outright. Cells of
        // this liquid are overwritten only when flowing and weaker, so a level-5 neighbour next to
        // a level-2 cell becomes 3.
        if (IsCanReplace(neighborData.Id))
        {
          if ((neighborData.Id != LiquidId && neighborData.Id != StillLiquidId))
          {
            ReplaceBlock(currentBlockData, neighborData, neighborPos, newMetaData, isSurvival);
          }
          else if (!IsSource(ref neighborData) && newMetaData < neighborData.Metadata)
          {
            ReplaceBlock(currentBlockData, neighborData, neighborPos, newMetaData, isSurvival);
          }
        }
      }
      return BuiltLiquidPositions;
    }

    /// <summary>
    /// Solid blocks, a different liquid and visited cells stop the search, as do cells whose level
    /// would pass minDrainDistance. A cell with a replaceable block below becomes a drain and is
    /// not expanded further.
    /// </summary>
    private void CalculateSpread(Vector3i worldPos)
    {
      int minDrainDistance = MaxDistance;
      _drains.Clear();
      _queue.Clear();

      _queue.Enqueue(worldPos);
      while (_queue.Count != 0)
      {
        Vector3i currentPos = _queue.Dequeue();
        for (int i = 0; i < Vector2i.Directions.Length; i++)
        {
          Vector2i direction = Vector2i.Directions[i];
          var neighborPos = new Vector3i(
            currentPos.X + direction.X,
            currentPos.Y,
            currentPos.Z + direction.Z);
          // Level is the previous level modulo 8, plus one, so the first ring around a level-8
          // start is 1 and around a level-2 start is 3.
          var neighbourData = new PathData(_liquidSpread[currentPos].Distance % 8 + 1, currentPos);
          BlockData neighborBlockData = Map.GetBlockData(neighborPos);
          var block = Map.GetBlock(neighborBlockData.Id);

          if (_liquidSpread.ContainsKey(neighborPos))
          {
            continue;
          }

          if ((block != null && (block.IsSolid || block.Material.IsLiquid && (LiquidId != block.Id &&
                                 StillLiquidId != block.Id))))
          {
            continue;
          }

          if (neighbourData.Distance > minDrainDistance)
          {
            continue;
          }

          _liquidSpread.Add(neighborPos, neighbourData);

          Vector3i bottomPos = neighborPos + Vector3i.Down;
          BlockData bottomData = Map.GetBlockData(bottomPos);
          // The neighbour's own data decides source status, so a source over a gap is queued
          // rather than taken as a drain.
          if (IsCanReplace(bottomData.Id) && !IsSource(ref neighborBlockData))
          {
            _drains.Add(neighborPos, neighbourData);

            // A near drain lowers the cut-off. A drain found at level 4 makes every later cell
            // above level 4 be skipped, keeping the search close to the nearest drain.
            if (neighbourData.Distance <= DirectFlowDistance)
            {
              minDrainDistance = neighbourData.Distance;
            }
          }
          else
          {
            _queue.Enqueue(neighborPos);
          }
        }
      }
    }

    /// <summary>
    /// Makes the cell one level weaker: 3 becomes 4, and 8 becomes 1.
    /// </summary>
    private void DecreaseLiquidLevel(BlockData blockData, Vector3i worldPos)
    {
      PutBlockService.PutBlockData(LiquidId, ((byte) ((blockData.Metadata + 1)%8)), worldPos);
    }

    /// <summary>
    /// Without a drain at or below DirectFlowDistance, all horizontal directions are returned.
    /// Otherwise each nearest drain is traced back through PrevPos to its first step from worldPos,
    /// and that step's offset becomes a direction.
    /// </summary>
    private IList<Vector2i> GetDirections(
      Vector3i worldPos,
      Dictionary<Vector3i, PathData> drains,
      Dictionary<Vector3i, PathData> liquidSpread
    )
    {
      IList<Vector2i> directions = Vector2i.Directions;
      if (drains == null || drains.Count == 0)
      {
        return directions;
      }

      int minDistanceToDrain = drains.Min(d => d.Value.Distance);

      if (minDistanceToDrain > DirectFlowDistance)
      {
        return directions;
      }

      _neighbourDirections.Clear();
      directions = _neighbourDirections;

      foreach (var drain in drains.Where(d => d.Value.Distance == minDistanceToDrain))
      {
        Vector3i pos = drain.Key;
        PathData path = drain.Value;
        // For a start at (0,0) and a drain at (2,0) reached via (1,0), the walk stops at (1,0),
        // whose PrevPos is the start, giving direction (1,0).
        while (worldPos != path.PrevPos)
        {
          pos = path.PrevPos;
          path = liquidSpread[path.PrevPos];
        }
        _neighbourDirections.Add(new Vector2i(pos.X - worldPos.X, pos.Z - worldPos.Z));
      }
      return directions;
    }

    private bool IsCanReplace(byte id)
    {
      if (_replacebleBlockIds.Contains(id))
      {
        return true;
      }

      var block = Map.GetBlock(id);

      // The other liquid counts too, so that the decorators' ReplaceBlock and Drain reach it and
      // turn it to stone.
      return block is PlantBlock || block != null && block.Material.IsLiquid;
    }

    /// <summary>
    /// A cell is fed when a horizontal neighbour of this liquid is a source or exactly one level
    /// stronger, such as level 3 beside level 2. A neighbour with the Error id also counts as
    /// feeding.
    /// </summary>
    private bool IsHasLocalSource(Vector3i worldPos)
    {
      BlockData waterData = Map.GetBlockData(worldPos);
      for (int i = 0; i < Vector2i.Directions.Length; i++)
      {
        Vector2i direction = Vector2i.Directions[i];
        var neighborPos = new Vector3i(worldPos.X + direction.X, worldPos.Y, worldPos.Z + direction.Z);
        BlockData neighborData = Map.GetBlockData(neighborPos);

        if (neighborData.Id == (byte)Ids.Error)
        {
          return true;
        }

        if (neighborData.Id != LiquidId && neighborData.Id != StillLiquidId)
        {
          continue;
        }
        if (IsSource(ref neighborData) || neighborData.Metadata == waterData.Metadata - 1)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Liquid of either id directly above keeps a level-8 cell from drying up.
    /// </summary>
    private bool IsHasWaterfallSource(Vector3i pos)
    {
      BlockData blockData = Map.GetBlockData(pos + Vector3i.Up);
      return (blockData.Id == LiquidId || blockData.Id == StillLiquidId);
    }

    /// <summary>
    /// Any multiple of 8 counts, so a fallen level-8 cell is a source too.
    /// </summary>
    private bool IsSource(ref BlockData blockData)
    {
      return (blockData.Id == LiquidId || blockData.Id == StillLiquidId) && (blockData.Metadata % 8) == 0;
    }

    /// <summary>
    /// Search record holding the level reached at a cell and the cell it was reached from;
    /// GetDirections follows PrevPos back to the start.
    /// </summary>
    private struct PathData : IEquatable<PathData>, IComparable<PathData>
    {
      public readonly int Distance;
      public readonly Vector3i PrevPos;

      public PathData(int distance, Vector3i prevPos)
      {
        Distance = distance;
        PrevPos = prevPos;
      }

      #region IEquatable implementation

      public bool Equals(PathData other)
      {
        return Distance == other.Distance && PrevPos == other.PrevPos;
      }

      #endregion

      #region IComparable implementation

      public int CompareTo(PathData other)
      {
        if (PrevPos == other.PrevPos && Distance == other.Distance)
        {
          return 0;
        }

        return Distance < other.Distance ? -1 : 1;
      }

      #endregion

      public override bool Equals(object other)
      {
        return other is PathData && Equals((PathData) other);
      }

      public override int GetHashCode()
      {
        return Distance.GetHashCode() + PrevPos.GetHashCode();
      }
    }
  }
}
