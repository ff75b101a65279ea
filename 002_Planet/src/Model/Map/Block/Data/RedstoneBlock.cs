/*
 * Makes a block that can provide power and reports weak power 15 for every position and direction,
 * whatever its metadata.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;

namespace Planet.Model.Map.Block.Data
{
    public class RedstoneBlock : Block
    {
        public RedstoneBlock(byte id, BlockMaterial material) : base(id, material)
        {
            CanProvidePower = true;
        }

        public override int GetWeakPower(Vector3i position, CardinalDirections direction)
        {
            return 15;
        }
    }
}
