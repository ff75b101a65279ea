/*
 * A plain block taking its material from the caller, overriding nothing.
 */
using Planet.Model.Map.Block.Material;
namespace Planet.Model.Map.Block.Data
{
	public class ContainerBlock:Block
	{
		public ContainerBlock(byte id,BlockMaterial material):base(id,material)
		{
		}
	}
}
