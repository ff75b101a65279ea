/*
 * A plain block with the given id and material and no overrides.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class GlowStoneBlock : Block
    {
        public GlowStoneBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }
    }
}
