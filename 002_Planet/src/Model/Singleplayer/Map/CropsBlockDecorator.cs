/*
 * Grows a crop block one metadata stage at a time on random ticks and picks its drops by stage.
 * UpdateTick reads the block's light and age from the map. Only when the block is bright enough
 * and not at MaxAge does it roll for growth, with odds set by GetGrowRate from the soil below and
 * from same-kind neighbours. A successful roll rewrites the block's metadata through the put-block
 * service. GetDropBlocks adds the first drop entry every time, and adds the rest only at full
 * growth.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Environment;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
	public class CropsBlockDecorator : BlockDecorator, IBlockDynamic
	{
		private readonly IBlockDecoratorSet _blockSet;
		private readonly IMap _map;
		private readonly ISingleplayerPutBlockService _putBlockService;
		private readonly ISunLightService _sunLightService;

		/// <summary>
		/// UpdateTick stops growing at this stage. GetDropBlocks tests metadata &amp; MaxAge ==
		/// MaxAge, so with 7 only metadata whose low three bits are all set (7, 15, ...) counts as
		/// full grown.
		/// </summary>
		protected virtual int MaxAge
		{
			get
			{
				return 7;
			}
		}

		public CropsBlockDecorator(IMap map, ISunLightService sunLightService, ISingleplayerPutBlockService putBlockService, IBlockDecoratorSet blockSet)
		{
			_map = map;
			_sunLightService = sunLightService;
			_putBlockService = putBlockService;
			_blockSet = blockSet;
		}

		public IEnumerable<Tools.Map.Vector3i> UpdateTick(Tools.Map.Vector3i pos, bool isSurvival)
		{
			var blockData = _map.GetBlockData(pos);
			// Effective light is the largest of 0, sky light shifted by the sun offset, and block
			// light. Example: sky 12 with offset -5 and block light 3 gives 7, which is below 9,
			// so nothing grows.
			float light = MathU.Max(new float[]
			{
				0f,
				blockData.SkyLight + _sunLightService.LightOffset,
				blockData.BlockLight
			});
			byte metadata = blockData.Metadata;
			if (light < 9f || (int)metadata == this.MaxAge)
			{
				return null;
			}
			// Roughly one tick in 100 reaches the growth roll; from here on the position is
			// returned even when no stage is added.
			if (BlockDecorator.Random.Next(0, 100) != 0)
			{
				return null;
			}
			float growRate = this.GetGrowRate(_map, pos, _blockSet);
			// A higher grow rate narrows the range: rate 1 gives Next(0, 26), a 1 in 26 chance,
			// while rate 5 gives Next(0, 6), a 1 in 6 chance.
			if (BlockDecorator.Random.Next(0, (int)(25f / growRate) + 1) == 0)
			{
				_putBlockService.PutBlockData(blockData.Id, (byte)(metadata + 1), pos, false, null);
			}
			return new Tools.Map.Vector3i[]
			{
				pos
			};
		}

		public override List<protocol.pItemStack> GetDropBlocks(byte blockMetadata = 0)
		{
			List<protocol.pItemStack> list = new List<protocol.pItemStack>();
			base.AddDropItem(list, DropsData[0], 0);
			if (((int)blockMetadata & MaxAge) == MaxAge && DropsData.Length > 1)
			{
				for (int i = 1; i < DropsData.Length; i++)
				{
					base.AddDropItem(list, DropsData[i], 0);
				}
			}
			return list;
		}

		/// <summary>
		/// Starts at 1 and adds a soil value for each cell of the 3x3 area one level below: a block
		/// with a decorator counts 1, a fertile one 3, and off-centre cells count a quarter.
		/// Fertile soil under all nine gives 1 + 3 + 8 * 0.75 = 10. The total halves when the same
		/// block id sits on a diagonal, or on both an X side and a Z side.
		/// </summary>
		private float GetGrowRate(IMap map, Tools.Map.Vector3i pos, IBlockDecoratorSet blockSet)
		{
			float result = 1f;
			byte id = map.GetBlockData(pos.X, pos.Y, pos.Z - 1).Id;
			int id2 = (int)map.GetBlockData(pos.X, pos.Y, pos.Z + 1).Id;
			byte id3 = map.GetBlockData(pos.X - 1, pos.Y, pos.Z).Id;
			int id4 = (int)map.GetBlockData(pos.X + 1, pos.Y, pos.Z).Id;
			int id5 = (int)map.GetBlockData(pos.X - 1, pos.Y, pos.Z - 1).Id;
			int id6 = (int)map.GetBlockData(pos.X + 1, pos.Y, pos.Z - 1).Id;
			int id7 = (int)map.GetBlockData(pos.X + 1, pos.Y, pos.Z + 1).Id;
			int id8 = (int)map.GetBlockData(pos.X - 1, pos.Y, pos.Z + 1).Id;
			bool flag = id3 == Block.Id || id4 == Block.Id;
			bool flag2 = id == Block.Id || id2 == Block.Id;
			bool flag3 = id5 == Block.Id || id6 == Block.Id || id7 == Block.Id || id8 == Block.Id;
			for (int i = pos.X - 1; i <= pos.X + 1; i++)
			{
				for (int j = pos.Z - 1; j <= pos.Z + 1; j++)
				{
					int id9 = (int)map.GetBlockData(i, pos.Y - 1, j).Id;
					float num = 0f;
					BlockDecorator blockDecorator = blockSet[id9];
					if (blockDecorator != null)
					{
						num = 1f;
						if (blockDecorator.IsFertile(map, i, pos.Y - 1, j))
						{
							num = 3f;
						}
					}
					if (i != pos.X || j != pos.Z)
					{
						num *= 0.25f;
					}
					result += num;
				}
			}
			if (flag3 || (flag && flag2))
			{
				result *= 0.5f;
			}
			return result;
		}
	}
}
