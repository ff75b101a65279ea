/*
 * Defines a plain stone-material block with default behaviour.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class OreBlock : Block
	{
		public OreBlock(byte id) : base(id, BlockMaterial.Stone)
		{
		}
	}
}
