/*
 * Picks the voxel block a ray points at and the face it hits. Intersection scans every cell in the
 * axis-aligned range spanned by the ray's start and end, tests each selectable block's selection
 * bounds with Bounds.IntersectRay, and keeps the nearest hit. Raycast builds on it, returning
 * either the hit block or, via GetBlockSide, the cell in front of the face that was hit.
 * IntersectionSphere instead steps sample points along the ray and tests a sphere against the
 * blocks around each point. The default reach is the configured interaction distance times 1.5.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Map
{
  public class RayBoxCollisionService : IRayBoxCollisionService
  {
    private readonly IBlockSet _blockSet;
    private readonly float _interactionDistance;
    private readonly IMap _map;

    public RayBoxCollisionService([NotNull] IMap map, [NotNull] IBlockSet blockSet, [NotNull] IToolsService toolsService)
      {
        _map = map;
        _blockSet = blockSet;
        _interactionDistance = toolsService.SetupProtocolSettings.InteractionDistance * 1.5f;
      }

    private readonly Vector3 _offsetCenter = new Vector3(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Picks the face by which bounding plane the intersection lies on, within 1e-6, checked in the
    /// order East, West, Top, Bottom, North, South. A hit exactly on an edge takes the first match,
    /// so a hit with x at max.x and y at max.y reports East. Zero-size bounds report Top for
    /// liquids and None for everything else.
    /// </summary>
    public CardinalDirections GetBlockSide(Vector3 intersectionPos, Vector3i targetPos)
    {
      BlockData blockData = _map.GetBlockData(targetPos);
      Block block = _blockSet[blockData.Id];
      if (block == null)
      {
        return CardinalDirections.None;
      }

      Bounds bounds = block.GetSelectedBoundingBox(targetPos, blockData.Metadata);
      if (bounds.size == Vector3.zero)
      {
        return block.Material.IsLiquid ? CardinalDirections.Top : CardinalDirections.None;
      }

      if (MathU.Approximately(intersectionPos.x, bounds.max.x, 1e-6f))
      {
        return CardinalDirections.East;
      }

      if (MathU.Approximately(intersectionPos.x, bounds.min.x, 1e-6f))
      {
        return CardinalDirections.West;
      }

      if (MathU.Approximately(intersectionPos.y, bounds.max.y, 1e-6f))
      {
        return CardinalDirections.Top;
      }

      if (MathU.Approximately(intersectionPos.y, bounds.min.y, 1e-6f))
      {
        return CardinalDirections.Bottom;
      }

      if (MathU.Approximately(intersectionPos.z, bounds.max.z, 1e-6f))
      {
        return CardinalDirections.North;
      }

      if (MathU.Approximately(intersectionPos.z, bounds.min.z, 1e-6f))
      {
        return CardinalDirections.South;
      }

      return CardinalDirections.None;
    }

    public CardinalDirections GetBlockSide(Ray worldRay)
    {
      return GetBlockSide(worldRay, _interactionDistance);
    }

    /// <summary>
    /// Runs Intersection for the hit point and Raycast for the block, each with its own scan. The
    /// block position is passed through Unity2MapPosition before the face test.
    /// </summary>
    public CardinalDirections GetBlockSide(Ray worldRay, float interactionDistance)
    {
      Vector3? intersectionPointMaybe = Intersection(worldRay, interactionDistance).Second;

      Vector3i? targetPosMaybe = Raycast(true, worldRay, interactionDistance);
      if (!targetPosMaybe.HasValue || !intersectionPointMaybe.HasValue)
      {
        return CardinalDirections.None;
      }

      targetPosMaybe = Vector3i.Unity2MapPosition(targetPosMaybe.Value);
      return GetBlockSide(intersectionPointMaybe.Value, targetPosMaybe.Value);
    }

    /// <summary>
    /// The number of samples is distance divided by radius, truncated. For example, distance 5 and
    /// radius 0.4 give 12 samples, 5/12 apart. When radius exceeds distance, there are no samples
    /// and the ray's end point is returned.
    /// </summary>
    public Vector3? IntersectionSphere(Ray ray, float distance, float radius, bool checkFluidCollision = false,
      HashSet<byte> ignoredBlocks = null)
    {
      Vector3 origin = ray.origin;
      Vector3 end = ray.origin + ray.direction * distance;

      int maxCechPoints = (int)(distance / radius);
      Vector3i lastPos = (Vector3i)(origin - ray.direction);

      List<Vector3i> blocksToIntersect = new List<Vector3i>();
      int r = (int)MathU.Ceil(radius);

      for (int i = 0; i < maxCechPoints; i++)
      {
        Vector3 checkPointPos = origin + ((end - origin) * i) / maxCechPoints;
        Vector3i checkPoint = new Vector3i(MathU.RoundToInt(checkPointPos.x), MathU.RoundToInt(checkPointPos.y), MathU.RoundToInt(checkPointPos.z));

        // Samples rounding to the same cell as the previous sample are skipped, since their
        // neighbourhood was already tested.
        if (checkPoint == lastPos)
        {
          continue;
        }
        
        blocksToIntersect.Clear();
        lastPos = checkPoint;
        // Tests a cube of cells reaching ceil(radius) cells from the sampled cell on each axis.
        for (int x = -r; x <= r; x++)
        {
          for (int y = -r; y <= r; y++)
          {
            for (int z = -r; z <= r; z++)
            {
              Vector3i posToAdd = checkPoint + new Vector3i(x, y, z);
              blocksToIntersect.Add(posToAdd);
            }
          }
        }

        foreach (Vector3i pos in blocksToIntersect)
        {
          BlockData blockData = _map.GetBlockData(pos);

          // Only destroyable blocks, crafting tables and, when fluid checks are on, fluids can
          // stop the sphere.
          if ((!checkFluidCollision || !blockData.IsFluid) && !blockData.IsDestroyable && blockData.Id != BlockType.CraftingTable)
          {
            continue;
          }

          if (ignoredBlocks != null && ignoredBlocks.Contains(blockData.Id))
          {
            continue;
          }

          Block block = _blockSet[blockData.Id];
          // A block id with no Block entry is tested as a zero-size box at the cell position.
          Bounds bounds = new Bounds(pos, Vector3.zero);
          if (block != null)
          {
            Bounds blockBounds = block.GetSelectedBoundingBox(pos, blockData.Metadata);
            if (blockBounds.size == Vector3.zero)
            {
              continue;
            }

            bounds.center = blockBounds.center;
            bounds.size = blockBounds.size;
          }

          if (MathU.Intersects(checkPointPos, radius, bounds))
          {
            // Backs the closest point on the box off by one radius along the ray, giving a
            // position where the sphere touches the block without overlapping it.
            return bounds.ClosestPoint(checkPointPos) - ray.direction * radius;
          }
        }
      }

      return ray.origin + ray.direction * distance;
    }

    /// <summary>
    /// Returns the distance along the ray to the box, 0 for a zero direction, and float.MaxValue
    /// when the ray misses.
    /// </summary>
    public float RayBoxIntersection(Ray ray, Vector3 center, Vector3 size)
    {
      Bounds bounds = new Bounds(center, size);

      if (ray.direction == Vector3.zero)
      {
        return 0f;
      }

      return bounds.IntersectRay(ray, out float distance) ? distance : float.MaxValue;
    }

    /// <summary>
    /// Returns null when nothing is hit. With inside false, the hit block is offset by the
    /// converted face direction, giving the cell in front of the face that was hit.
    /// </summary>
    public Vector3i? Raycast(bool inside, Ray worldRay, float interactionDistance, bool checkFluidCollision = false,
      HashSet<byte> ignoredBlocks = null)
    {
      Couple<Vector3i?, Vector3?> data = Intersection(worldRay, interactionDistance, false, checkFluidCollision, ignoredBlocks);
      Vector3? intersectionPoint = data.Second;
      Vector3i? blockPos = data.First;

      if (!intersectionPoint.HasValue || !blockPos.HasValue)
      {
        return null;
      }

      Vector3i target = blockPos.Value;
      if (!inside)
      {
        CardinalDirections dir = GetBlockSide(intersectionPoint.Value, target);
        target += (Vector3i) dir;
      }

      return target;
    }

    /// <summary>
    /// outBlockPos stays null unless both a block and a hit point were found.
    /// </summary>
    public void Raycast(Ray worldRay, out Vector3i? blockPos, out Vector3i? outBlockPos, out Vector3? intersectionPos)
    {
      Couple<Vector3i?, Vector3?> data = Intersection(worldRay, _interactionDistance);
      outBlockPos = null;
      blockPos = data.First;
      intersectionPos = data.Second;

      if (intersectionPos.HasValue && blockPos.HasValue)
      {
        CardinalDirections dir = GetBlockSide(intersectionPos.Value, blockPos.Value);
        outBlockPos = blockPos + (Vector3i) dir;
      }
    }

    public Couple<Vector3i?, Vector3?> Intersection(Ray ray, float distance, bool lockY = false, bool checkFluidCollision = false,
      HashSet<byte> ignoredBlocks = null)
    {
      Vector3 origin = ray.origin;
      // The ray's end point, not a direction; the scan covers every cell between the floored start
      // and end.
      Vector3 direction = ray.origin + ray.direction * distance;
      int originX = MathU.FloorToInt(origin.x);
      int originY = MathU.FloorToInt(origin.y);
      int originZ = MathU.FloorToInt(origin.z);
      int directionX = MathU.FloorToInt(direction.x);
      int directionY = MathU.FloorToInt(direction.y);
      int directionZ = MathU.FloorToInt(direction.z);

      // lockY limits the scan to the start cell's layer.
      if (lockY)
      {
        directionY = originY;
      }

      // The swaps put each axis range in ascending order so the loops below work for rays in any
      // direction.
      if (originX > directionX)
      {
        int temp = originX;
        originX = directionX;
        directionX = temp;
      }

      if (originY > directionY)
      {
        int temp = originY;
        originY = directionY;
        directionY = temp;
      }

      if (originZ > directionZ)
      {
        int temp = originZ;
        originZ = directionZ;
        directionZ = temp;
      }

      // Starting at distance means a hit counts only when it is strictly closer than the full
      // reach.
      float minFactor = distance;
      Vector3i? blockPos = null;

      for (int z = originZ; z <= directionZ; z++)
      {
        for (int y = originY; y <= directionY; y++)
        {
          for (int x = originX; x <= directionX; x++)
          {
            BlockData bd = _map.GetBlockData(x, y, z);
            // Fluids count only when fluid checks are on and their metadata is 0; other blocks
            // must be destroyable.
            if ((!checkFluidCollision || !bd.IsFluid || bd.Metadata != 0) && !bd.IsDestroyable)
            {
              continue;
            }

            if (ignoredBlocks != null && ignoredBlocks.Contains(bd.Id))
            {
              continue;
            }

            Block block = _blockSet[bd.Id];
            if (block == null)
            {
              continue;
            }

            var pos = new Vector3i(x, y, z);
            Bounds localBounds = block.GetSelectedBoundingBox(pos, bd.Metadata);

            if (localBounds.size == Vector3.zero && !block.Material.IsLiquid)
            {
              continue;
            }

            // Liquids are tested as a whole unit cube centred half a block from the cell corner,
            // whatever their selection box.
            Vector3 center = block.Material.IsLiquid ? pos + _offsetCenter : localBounds.center;
            Vector3 size = block.Material.IsLiquid ? Vector3.one : localBounds.size;

            float factor = RayBoxIntersection(ray, center, size);

            if (factor < minFactor)
            {
              minFactor = factor;
              blockPos = pos;
            }
          }
        }
      }

      // A minimum still equal to distance means nothing was hit, and an empty Couple is returned;
      // otherwise, the nearest block and its point on the ray are returned.
      return !MathU.Approximately(minFactor, distance, 1e-6f) ? new Couple<Vector3i?, Vector3?>(blockPos, ray.origin + ray.direction * minFactor) : new Couple<Vector3i?, Vector3?>();
    }
  }
}
