/*
 * Ages a crop stem through metadata values 0 to 7 on random ticks. Once fully grown, it tries to
 * place its fruit block (_blockId) in a free horizontal neighbor. UpdateTick reads light from the
 * block data plus the sun-light service offset. GetGrowRate scales the growth chance from the soil
 * under and around the stem, and all writes go through the put-block service. GetDropBlocks adds
 * its extra drops only for a stem at MaxAge.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Environment;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
	public class StemBlockDecorator : BlockDecorator, IBlockDynamic
	{
		private const int MaxAge = 7;
		private readonly byte _blockId;
		private readonly IBlockDecoratorSet _blockSet;
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;
		private readonly ISunLightService _sunLightService;

		public StemBlockDecorator(IMap map, ISunLightService sunLightService, ISingleplayerPutBlockService putBlockService,
			IBlockDecoratorSet blockSet, byte blockId)
		{
			_map = map;
			_sunLightService = sunLightService;
			_putBlockService = putBlockService;
			_blockSet = blockSet;
			_blockId = blockId;
		}

		public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
		{
			BlockData blockData = _map.GetBlockData(pos);
			// Light is the larger of sky light plus the service's offset and block light, never
			// below 0.
			float lightLevel = MathU.Max(new float[] {0, blockData.SkyLight + _sunLightService.LightOffset, blockData.BlockLight});
			byte dataLo = blockData.Metadata;
			// Needs a light level of at least 9 and passes only when Random.Next(0, 100) returns
			// 0; otherwise null is returned.
			if (lightLevel < 9 || Random.Next(0, 100) != 0)
			{
				return null;
			}
			float growRate = GetGrowRate(_map, pos, _blockSet);
			// A higher grow rate narrows the range: rate 6 gives (int)(25 / 6) + 1 = 5, so one
			// draw in five succeeds; rate 1 gives a range of 26.
			if (Random.Next(0, (int) (25 / growRate) + 1) == 0)
			{
				// At age 7 the stem stops aging and tries to place fruit instead; a fruit block
				// already on any horizontal side stops it.
				if ((byte) (dataLo + 1) > MaxAge)
				{
					foreach (Vector3i direction in Vector3i.HorizontalDirections)
					{
						if (_map.GetBlockData(pos + direction).Id == _blockId)
						{
							return null;
						}
					}
					Vector3i blockDirection = Vector3i.HorizontalDirections[Random.Next(Vector3i.HorizontalDirections.Length)];
					// The fruit's metadata comes from the fruit block itself, facing the value
					// DirectionToCardinalDirection gives for the chosen side.
					BlockMetadata metadata = _blockSet[_blockId].Block.GetMetadata(DirectionToCardinalDirection(blockDirection), pos + blockDirection);
					byte neighborId = _map.GetBlockData(pos + blockDirection + Vector3i.Down).Id;
					// Fruit goes only into an empty cell whose block below has id 60, 3 or 31.
					if (_map.GetBlockData(pos + blockDirection).IsEmpty && (neighborId == 60 || neighborId == 3 || neighborId == 31))
					{
						_putBlockService.PutBlockData(_blockId, metadata.DataLo, pos + blockDirection);
					}
				}
				else
				{
					_putBlockService.PutBlockData(blockData.Id, (byte) (dataLo + 1), pos);
				}
			}
			// The stem position is returned whenever the light and first chance checks pass, even
			// if nothing was written.
			return new[] {pos};
		}

		public override List<pItemStack> GetDropBlocks(byte blockMetadata = 0)
		{
			var blocks = new List<pItemStack>();
			AddDropItem(blocks, DropsData[0]);
			// The first drop entry is always added; the rest only when the low three bits equal
			// MaxAge.
			if ((blockMetadata & MaxAge) == MaxAge && DropsData.Length > 1)
			{
				for (int i = 1; i < DropsData.Length; i++)
				{
					AddDropItem(blocks, DropsData[i]);
				}
			}
			return blocks;
		}

		/// <summary>
		/// Maps each horizontal unit vector to a fixed cardinal value; any other vector falls back
		/// to North.
		/// </summary>
		private CardinalDirections DirectionToCardinalDirection(Vector3i horizontalDirection)
		{
			if (horizontalDirection == Vector3i.Forward)
			{
				return CardinalDirections.South;
			}
			if (horizontalDirection == Vector3i.Back)
			{
				return CardinalDirections.North;
			}
			if (horizontalDirection == Vector3i.Left)
			{
				return CardinalDirections.East;
			}
			if (horizontalDirection == Vector3i.Right)
			{
				return CardinalDirections.West;
			}
			return CardinalDirections.North;
		}

		/// <summary>
		/// Starts at 1 and scores each of the nine cells one level below, across X and Z. A cell
		/// adds 1 when the block set has an entry for its id and 3 when that entry is fertile,
		/// quartered for the eight cells off centre. Example: fertile under the stem with known,
		/// infertile blocks around gives 1 + 3 + 8 × 0.25 = 6.
		/// </summary>
		private float GetGrowRate(IMap map, Vector3i pos, IBlockDecoratorSet blockSet)
		{
			float growRate = 1;
			byte neighborUp = map.GetBlockData(pos.X, pos.Y, pos.Z - 1).Id;
			int neighborDown = map.GetBlockData(pos.X, pos.Y, pos.Z + 1).Id;
			byte neighborLeft = map.GetBlockData(pos.X - 1, pos.Y, pos.Z).Id;
			int neighborRight = map.GetBlockData(pos.X + 1, pos.Y, pos.Z).Id;
			int upLeftNeighbor = map.GetBlockData(pos.X - 1, pos.Y, pos.Z - 1).Id;
			int upRightNeighbor = map.GetBlockData(pos.X + 1, pos.Y, pos.Z - 1).Id;
			int downRightNeighbor = map.GetBlockData(pos.X + 1, pos.Y, pos.Z + 1).Id;
			int downLeftNeighbor = map.GetBlockData(pos.X - 1, pos.Y, pos.Z + 1).Id;
			bool leftRight = neighborLeft == Block.Id || neighborRight == Block.Id;
			bool upDown = neighborUp == Block.Id || neighborDown == Block.Id;
			bool corners = upLeftNeighbor == Block.Id || upRightNeighbor == Block.Id || downRightNeighbor == Block.Id || downLeftNeighbor == Block.Id;
			for (int neighborX = pos.X - 1; neighborX <= pos.X + 1; neighborX++)
			{
				for (int neighborY = pos.Z - 1; neighborY <= pos.Z + 1; neighborY++)
				{
					int farmlandDetect = map.GetBlockData(neighborX, pos.Y - 1, neighborY).Id;
					float value = 0.0f;
					BlockDecorator neighbor = blockSet[farmlandDetect];
					if (neighbor != null)
					{
						value = 1.0f;
						if (neighbor.IsFertile(map, neighborX, pos.Y - 1, neighborY))
						{
							value = 3.0f;
						}
					}
					if (neighborX != pos.X || neighborY != pos.Z)
					{
						value *= 0.25f;
					}
					growRate += value;
				}
			}
			// The rate halves when a block with this stem's id sits on a diagonal, or on both the
			// X and the Z axis.
			if (corners || (leftRight && upDown))
			{
				growRate *= 0.5f;
			}
			return growRate;
		}
	}
}
