/*
 * A plain block with the given id and Stone material and no overrides.
 */
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class HardenedClayBlock : Block
    {
        public HardenedClayBlock(byte id) : base(id, BlockMaterial.Stone)
        {
        }
    }
}
