/*
 * Defines a plain stone-material block with default behaviour.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class ObsidianBlock : Block
	{
		public ObsidianBlock(byte id) : base(id, BlockMaterial.Stone)
		{
		}
	}
}
