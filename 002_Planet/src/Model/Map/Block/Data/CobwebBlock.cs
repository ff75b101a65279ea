/*
 * A cross-shaped block that adds only a constructor to CrossBlock.
 */
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
namespace Planet.Model.Map.Block.Data
{
	public class CobwebBlock:CrossBlock
	{
		public CobwebBlock(byte id,BlockMaterial material):base(id,material)
		{
		}
	}
}
