/*
 * Defines a plain stone-material block with default behaviour.
 */
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class NetherrackBlock : Block
	{
		public NetherrackBlock(byte id) : base(id, BlockMaterial.Stone)
		{
		}
	}
}
