/*
 * A plain block that only sets clay as its material.
 */
using Planet.Model.Map.Block.Material;
namespace Planet.Model.Map.Block.Data
{
	public class ClayBlock:Block
	{
		public ClayBlock(byte id):base(id,BlockMaterial.Clay)
		{
		}
	}
}
