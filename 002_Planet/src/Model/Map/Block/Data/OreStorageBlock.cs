/*
 * Defines a plain iron-material block with default behaviour.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class OreStorageBlock: Block
	{
		public OreStorageBlock(byte id) : base(id, BlockMaterial.Iron)
		{
		}
	}
}
