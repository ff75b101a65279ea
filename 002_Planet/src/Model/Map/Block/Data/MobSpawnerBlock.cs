/*
 * Defines a block marked transparent and reported as not fully opaque, with otherwise default
 * behaviour.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class MobSpawnerBlock : Block
	{
		public MobSpawnerBlock(byte id, BlockMaterial material) : base(id, material)
		{
			IsTransparent = true;
		}

		public override bool IsFullyOpaque => false;
	}
}
