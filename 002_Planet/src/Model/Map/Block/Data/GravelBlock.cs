/*
 * A plain block with the given id and Sand material and no overrides.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class GravelBlock : Block
    {
        public GravelBlock(byte id) : base(id, BlockMaterial.Sand)
        {
        }
    }
}
