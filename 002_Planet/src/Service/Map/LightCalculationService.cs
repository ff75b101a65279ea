/*
 * Computes per-block sky light and block (glow) light for the voxel map and turns a pair of light
 * levels into a colour taken from a day or night lookup texture. ComputeRawLightForChunk seeds
 * each column with coarse sky values, and ComputeLightForChunk then refines the chunk by clearing
 * the seeded values below ground, flooding sky light sideways and spreading light from glowing
 * blocks. UpdateLight repairs light after a single block changes, using two queues: a removal pass
 * and then a re-propagation pass. SetMap must be called before any method that reads the map, and
 * the chunklets touched by a change are collected for redraw.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Tools;
using Planet.Tools.Light;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Map
{
  public class LightCalculationService : ILightCalculationService
  {
    /// <summary>
    /// Owns the two lookup textures; GetLight samples whichever one UpdateLightMatrix last
    /// selected.
    /// </summary>
    private readonly ITextureMapService _textureMapService;
    private TextureMapType _currentTextureMapType;
    private bool _fancyGraphics;
    private const float AmbientLightBrightness = 0.15f;

    /// <summary>
    /// Both textures start with the ambient colour and are then loaded bilinearly at _lightMapSize,
    /// so GetLight works before any night or day switch.
    /// </summary>
    public LightCalculationService(ITextureMapService textureMapService)
    {
      // The initializer multiplies every channel, alpha included, by 0.15: (0.15, 0.15, 0.15,
      // 0.15). This restores alpha to 1.
      _ambientLight.a = 1;
      _textureMapService = textureMapService;

      _textureMapService.AddColorToTextureMap(TextureMapType.DayLight, _ambientLight);
      _textureMapService.AddColorToTextureMap(TextureMapType.NightLight, _ambientLight);
      _textureMapService.LoadBilinear(TextureMapType.DayLight, _lightMapSize);
      _textureMapService.LoadBilinear(TextureMapType.NightLight, _lightMapSize);
    }

    public void SetMap(IMap map)
    {
      _map = map;
    }

    public Texture2D DayLightMap => _textureMapService.GetTextureMap(TextureMapType.DayLight);

    public Texture2D NightLightMap => _textureMapService.GetTextureMap(TextureMapType.NightLight);

    /// <summary>
    /// True when the column's height-map value is at or below pos.Y. Positions in chunks rejected
    /// by IsCorrectChunkPosition get Chunk.SIZE_Y as height, so only positions at or above that
    /// height count.
    /// </summary>
    public bool CanBlockSeeTheSky(Vector3i pos)
    {
      int maxHeight = GetHeightFromHeightMap(pos);

      return maxHeight <= pos.Y;
    }

    /// <summary>
    /// 16 by 512 pixels.
    /// </summary>
    private readonly Vector2Int _lightMapSize = new Vector2Int(16 * 1, 16 * 32);
    private readonly Color _ambientLight = Color.white * AmbientLightBrightness;

    /// <summary>
    /// A null dirty means no chunklets are collected or flagged. Otherwise, chunklets touched by
    /// the sky-light flood are flagged afterwards with SetLightDirty or SetDirty, depending on
    /// whether dirty is LightDirty. Block-light changes go into lightDirtyChunklets instead.
    /// </summary>
    public void ComputeLightForChunk(IChunk chunk, DirtyStatus? dirty, HashSet<Vector3i> lightDirtyChunklets)
    {
      HashSet<Vector3i> dirtyCollect = null;
      if (dirty != null)
      {
        dirtyCollect = new HashSet<Vector3i>();
      }

      int minX = chunk.Position.X * Chunk.SIZE_X;
      // Holds the world Z origin of the chunk despite its name; it is passed as the Z coordinate
      // below.
      int minY = chunk.Position.Z * Chunk.SIZE_Z;

      // clear non sky light
      for (int x = 0; x < Chunk.SIZE_X; x++)
      {
        for (int z = 0; z < Chunk.SIZE_Z; z++)
        {
          short groundHeight = chunk.HeightMap[x][z];
          for (int y = 0; y < groundHeight; y++)
          {
            BlockData blockData = chunk.GetBlockData(x, y, z);
            // Below ground, light at or under RawSkyLight is cleared, including the raw value set
            // by ComputeRawLightForChunk. Values above it are kept.
            if (blockData.SkyLight <= RawSkyLight)
            {
              blockData.SkyLight = 0;
            }

            chunk.SetBlockLite(blockData, x, y, z);
          }
        }
      }

      // Tallest column in the chunk; the flood below starts at each column's ground and goes up to
      // this level so that air beside taller neighbours also gets lit.
      short globalHeightMax = 0;
      for (int x = 0; x < Chunk.SIZE_X; x++)
      {
        for (int z = 0; z < Chunk.SIZE_Z; z++)
        {
          short height = chunk.HeightMap[x][z];
          if (height > globalHeightMax)
          {
            globalHeightMax = height;
          }
        }
      }

      // smooth sky light
      for (int x = 0; x < Chunk.SIZE_X; x++)
      {
        for (int z = 0; z < Chunk.SIZE_Z; z++)
        {
          for (int y = chunk.HeightMap[x][z]; y <= globalHeightMax; y++)
          {
            // Each call floods from one open cell at 14, dropping by one per step into transparent
            // neighbours, until the light reaches 0 or a neighbour already holds as much.
            SmoothInternal(new Vector3i(minX + x, y, minY + z), MaxSmoothLight, dirtyCollect);
          }
        }
      }

      for (int x = 0; x < Chunk.SIZE_X; x++)
      {
        for (int z = 0; z < Chunk.SIZE_Z; z++)
        {
          for (int y = 0; y <= Chunk.SIZE_Y; y++)
          {
            // Only blocks that emit light start a block-light update; light from other blocks
            // reaches them through that propagation.
            if (_map.GetBlockGlowValue(minX + x, y, minY + z) > 0)
            {
              UpdateLight(LightType.Block, minX + x, y, minY + z, lightDirtyChunklets);
            }
          }
        }
      }

      if (dirtyCollect != null)
      {
        if (dirty == DirtyStatus.LightDirty)
        {
          foreach (Vector3i setDirty in dirtyCollect)
          {
            _map.GetChunkletData(setDirty).SetLightDirty();
          }
        }
        else
        {
          foreach (Vector3i setDirty in dirtyCollect)
          {
            _map.GetChunkletData(setDirty).SetDirty();
          }
        }
      }

      // Flags the chunk as having its neighbour-dependent data computed; this is done even when
      // dirty is null.
      chunk.AroundDependDataCalculated = true;
    }

    /// <summary>
    /// Fills every block of every column: 7 below the height-map value, 15 at and above it.
    /// ComputeLightForChunk later clears the 7s under ground.
    /// </summary>
    public void ComputeRawLightForChunk(IChunk chunk)
    {
      for (int x = 0; x < Chunk.SIZE_X; x++)
      {
        for (int z = 0; z < Chunk.SIZE_Z; z++)
        {
          short groundHeight = chunk.HeightMap[x][z];
          for (int y = 0; y < Chunk.SIZE_Y; y++)
          {
            BlockData blockData = chunk.GetBlockData(x, y, z);
            blockData.SkyLight = y < groundHeight ? RawSkyLight : MaxLight;
            chunk.SetBlockLite(blockData, x, y, z);
          }
        }
      }
    }

    /// <summary>
    /// Maps block light to U and sky light to V in 0..1; for example, block 15 and sky 0 sample uv
    /// (1, 0).
    /// </summary>
    public Color32 GetLight(float skyLight, float blockLight)
    {
      Vector2 uv = new Vector2(blockLight / MaxLight, skyLight / MaxLight);
      return _textureMapService.GetPixel(_currentTextureMapType, uv);
    }


    public void SetFancyGraphics(bool fancyGraphics)
    {
      _fancyGraphics = fancyGraphics;
    }

    public const byte MaxLight = 15;
    public const byte MinLight = 0;
    public const byte StepLight = 1;

    public const byte MaxSmoothLight = 14;
    private const byte RawSkyLight = 7;
    private IMap _map;

    /// <summary>
    /// Repairs light of one type after the block at (x, y, z) changed. Both queues are given the
    /// same buffer array; PreFillQueue decides whether light must be removed or added, and
    /// ProcessQueue recomputes and spreads the result.
    /// </summary>
    public void UpdateLight(LightType lightType, int x, int y, int z, HashSet<Vector3i> lightDirtyChunklets)
    {
      Vector3i pos = new Vector3i(x, y, z);

      int[] queueBuffer = new int[4991];

      LightCalculationQueue preQueue =
        new LightCalculationQueue(queueBuffer);

      LightCalculationQueue postQueue =
        new LightCalculationQueue(queueBuffer);

      PreFillQueue(lightType, pos, preQueue, postQueue, lightDirtyChunklets);

      ProcessQueue(lightType, pos, postQueue, lightDirtyChunklets);
    }

    public void UpdateLightMatrix(bool night)
    {
      _currentTextureMapType = night ? TextureMapType.NightLight : TextureMapType.DayLight;
    }

    /// <summary>
    /// Removal pass: each queued block is set to 0. A neighbour whose saved light equals this
    /// block's light minus max(1, neighbour opacity) is taken to have been lit by it, so it is
    /// queued for removal too. For example, with light 10 and a neighbour of opacity 0, a neighbour
    /// at 9 is removed. Any other lit neighbour is an independent source, and its light minus this
    /// block's opacity becomes a refill candidate.
    /// </summary>
    private void AddPossibleInheritors(LightType lightType, LightCalculationQueue preQueue,
      LightCalculationQueue postQueue, HashSet<Vector3i> lightDirtyChunklets)
    {
      while (preQueue.Next())
      {
        int x = preQueue.GetX();
        int y = preQueue.GetY();
        int z = preQueue.GetZ();

        var pos = new Vector3i(x, y, z);

        int light = preQueue.GetLight();

        _map.SetLightValue(lightType, x, y, z, 0);
        MarkLightDirty(pos, lightDirtyChunklets);

        int opacity = _map.GetBlockLightOpacity(x, y, z);

        int lightValueFromEmission = lightType == LightType.Sky ? 0 : _map.GetBlockGlowValue(x, y, z);

        foreach (Vector3i dir in Vector3i.Directions)
        {
          var neighbourPos = pos + dir;

          // Skips neighbours already queued so that a removal never revisits a block.
          if (preQueue.Contains(neighbourPos.X, neighbourPos.Y, neighbourPos.Z))
          {
            continue;
          }

          int neighbourSkyLight = _map.GetSavedLight(lightType, neighbourPos.X, neighbourPos.Y, neighbourPos.Z);
          if (neighbourSkyLight > 0)
          {
            int reduced = Math.Max(MinLight + StepLight, _map.GetBlockLightOpacity(neighbourPos.X, neighbourPos.Y, neighbourPos.Z));
            int maybeLight = light - reduced;

            if (neighbourSkyLight == maybeLight)
            {
              preQueue.Add(neighbourPos.X, neighbourPos.Y, neighbourPos.Z, maybeLight);
            }
            else
            {
              lightValueFromEmission = Math.Max(neighbourSkyLight - opacity, lightValueFromEmission);
            }
          }
        }

        // Blocks that can be relit from a remaining source or their own glow are handed to the
        // refill queue.
        if (lightValueFromEmission > 0)
        {
          postQueue.Add(x, y, z, lightValueFromEmission);
        }
      }
    }

    /// <summary>
    /// Sky-visible blocks get 15 for sky light. Otherwise the result is the larger of the block's
    /// own glow (0 for sky) and the best neighbour light minus the opacity, with opacity at least
    /// 1. For example, a neighbour at 12 with opacity 0 gives 11.
    /// </summary>
    private int ComputeLightValue(LightType lightType, int x, int y, int z, int opacity)
    {
      Vector3i pos = new Vector3i(x, y, z);

      if (lightType == LightType.Sky && CanBlockSeeTheSky(pos))
      {
        return MaxLight;
      }

      opacity = Math.Max(MinLight + StepLight, opacity);

      int maxLight = lightType == LightType.Sky ? MinLight : _map.GetBlockGlowValue(x, y, z);

      foreach (var dir in Vector3i.Directions)
      {
        Vector3i neighbourPos = pos + dir;
        int emission = _map.GetSavedLight(lightType, neighbourPos.X, neighbourPos.Y, neighbourPos.Z);
        int maybeLight = emission - opacity;
        if (maybeLight > maxLight)
        {
          maxLight = maybeLight;
        }
      }

      return maxLight;
    }

    /// <summary>
    /// Sets a partly transparent block's sky light to the highest sky light among its non-stub
    /// transparent neighbours. The last entry of Vector3i.Directions is not considered. The value
    /// is written without spreading further.
    /// </summary>
    private void ComputePartialSkyLight(Vector3i pos, BlockData blockData)
    {
      byte maxLight = 0;
      for (int i = 0; i < Vector3i.Directions.Length - 1; i++)
      {
        BlockData neighbourBlockData = _map.GetBlockData(pos + Vector3i.Directions[i]);
        if (!neighbourBlockData.IsStub && neighbourBlockData.IsTransparent)
        {
          maxLight = (byte)MathU.Max(maxLight, neighbourBlockData.SkyLight);
        }
      }

      blockData.SkyLight = maxLight;

      var localPos = Chunk.ToLocalPosition(pos);
      _map.GetChunk(Chunk.ToChunkPosition(pos)).SetBlockLite(blockData, localPos.X, localPos.Y, localPos.Z);
    }

    private short GetHeightFromHeightMap(Vector3i worldPos)
    {
      Vector2i chunkPos = Chunk.ToChunkPosition(worldPos);

      if (!_map.IsCorrectChunkPosition(chunkPos, true))
      {
        return Chunk.SIZE_Y;
      }

      Vector3i localPos = Chunk.ToLocalPosition(worldPos);
      return _map.GetChunk(chunkPos).HeightMap[localPos.X][localPos.Z];
    }

    /// <summary>
    /// A null set disables tracking. Otherwise, the chunklet of each neighbouring position is
    /// added, plus the chunklets of diagonal neighbours when fancy graphics are on.
    /// </summary>
    private void MarkLightDirty(Vector3i blockPos, HashSet<Vector3i> lightDirtyChunklets)
    {
      if (lightDirtyChunklets == null)
      {
        return;
      }

      for (int i = 0; i < Vector3i.Directions.Length; i++)
      {
        Vector3i chunkletPos =
          Chunklet.ToChunkletPosition(blockPos +
                                      Vector3i.Directions[i]);
        lightDirtyChunklets.Add(chunkletPos);
      }

      if (_fancyGraphics)
      {
        for (int i = 0; i < Vector3i.DiagonalDirections.Length; i++)
        {
          Vector3i chunkletPos =
            Chunklet.ToChunkletPosition(blockPos +
                                        Vector3i.DiagonalDirections[i]);
          lightDirtyChunklets.Add(chunkletPos);
        }
      }
    }

    private void PreFillQueue(LightType lightType, Vector3i pos, LightCalculationQueue preQueue,
      LightCalculationQueue postQueue, HashSet<Vector3i> lightDirtyChunklets)
    {
      preQueue.Init(pos.X, pos.Y, pos.Z);
      postQueue.Init(pos.X, pos.Y, pos.Z);

      int savedLightValue = _map.GetSavedLight(lightType, pos.X, pos.Y, pos.Z);
      int opacity = _map.GetBlockLightOpacity(pos.X, pos.Y, pos.Z);

      int calculatedLightValue = ComputeLightValue(lightType, pos.X, pos.Y, pos.Z, opacity);

      // If the stored value is already right, neither queue gets an entry, and ProcessQueue does
      // nothing.
      if (calculatedLightValue != savedLightValue)
      {
        preQueue.Add(pos.X, pos.Y, pos.Z, savedLightValue);
        if (calculatedLightValue < savedLightValue)
        {
          AddPossibleInheritors(lightType, preQueue, postQueue, lightDirtyChunklets);
        }
        else
        {
          // A rising value skips removal; the block itself is queued, and ProcessQueue recomputes
          // it from its neighbours.
          postQueue.Add(pos.X, pos.Y, pos.Z, MinLight);
        }
      }
    }

    private void ProcessQueue(LightType lightType, Vector3i pos, LightCalculationQueue postQueue,
      HashSet<Vector3i> lightDirtyChunklets)
    {
      while (postQueue.Next())
      {
        int x = postQueue.GetX();
        int y = postQueue.GetY();
        int z = postQueue.GetZ();

        var localPos = new Vector3i(x, y, z);

        int savedLightValue = _map.GetSavedLight(lightType, x, y, z);

        int opacitySafe = Math.Max(MinLight + StepLight, _map.GetBlockLightOpacity(x, y, z));
        int calculatedLightValue = ComputeLightValue(lightType, x, y, z, opacitySafe);

        if (calculatedLightValue != savedLightValue)
        {
          // A recomputed 15 is only written at the origin of the update; elsewhere the block is
          // left as it is.
          if (calculatedLightValue == MaxLight && !localPos.Equals(pos))
          {
            continue;
          }

          _map.SetLightValue(lightType, x, y, z, calculatedLightValue);

          MarkLightDirty(localPos, lightDirtyChunklets);

          // Light spreads outward only when it rose, and only within a Manhattan distance of 15
          // from the origin. A neighbour is queued only if it would get brighter.
          if (calculatedLightValue > savedLightValue && Vector3i.ManhattanDistance(localPos, pos) <= MaxLight)
          {
            foreach (var dir in Vector3i.Directions)
            {
              Vector3i neighbourPos = localPos + dir;

              int neighbourLightValue = _map.GetSavedLight(lightType, neighbourPos.X, neighbourPos.Y, neighbourPos.Z);
              int neighbourOpacitySafe = Math.Max(MinLight + StepLight, _map.GetBlockLightOpacity(neighbourPos.X, neighbourPos.Y, neighbourPos.Z));
              int maybeLight = calculatedLightValue - neighbourOpacitySafe;

              if (neighbourLightValue < maybeLight)
              {
                postQueue.Add(neighbourPos.X, neighbourPos.Y, neighbourPos.Z, maybeLight);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns true only when the value was raised, which is what lets SmoothInternal continue;
    /// sky-visible blocks are never changed.
    /// </summary>
    private bool SetMaxLight(byte light, BlockData blockData, Vector3i worldPos)
    {
      if (CanBlockSeeTheSky(worldPos))
      {
        return false;
      }

      if (blockData.SkyLight >= light)
      {
        return false;
      }

      blockData.SkyLight = light;
      _map.SetBlockLite(blockData, worldPos);

      return true;
    }

    /// <summary>
    /// Recursive flood: light is at least 1 and pos.Y is within [0, MaxBlockY) on every call that
    /// does work. Each neighbour receives the current light, and the recursion continues at light
    /// minus one. Any non-empty, non-stub neighbour's chunklet is collected when a set is given.
    /// </summary>
    private void SmoothInternal(Vector3i pos, byte light, HashSet<Vector3i> chunkletsToDirty)
    {
      if (light <= 0)
      {
        return;
      }

      if (pos.Y < 0 || pos.Y >= Planet.Model.Map.Map.MaxBlockY)
      {
        return;
      }

      for (int i = 0; i < Vector3i.Directions.Length; i++)
      {
        Vector3i newPos = pos +
                          Vector3i.Directions[i];

        BlockData bd = _map.GetBlockData(newPos.X, newPos.Y, newPos.Z);
        if (!bd.IsStub)
        {
          if (bd.IsPartlyTransparent)
          {
            ComputePartialSkyLight(newPos, bd);
          }
          else if (bd.IsTransparent)
          {
            if (SetMaxLight(light, bd, newPos))
            {
              SmoothInternal(newPos, (byte)(light - 1), chunkletsToDirty);
            }
          }

          if (!bd.IsEmpty && chunkletsToDirty != null)
          {
            chunkletsToDirty.Add(Chunklet.ToChunkletPosition(newPos.X, newPos.Y, newPos.Z));
          }
        }
      }
    }
  }
}
