/*
 * Defines a wood-material container block with no added behaviour.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class NoteBlock : ContainerBlock
	{
		public NoteBlock(byte id) : base(id, BlockMaterial.Wood)
		{
		}
	}
}
