namespace Planet.Model.Map.Block.Data
{
    using Material;

    /// <inheritdoc />
    /// <summary>
    /// Model of snow block.
    /// </summary>
    public class SnowBlock : Block
    {
        public SnowBlock(byte id) : base(id, BlockMaterial.CraftedSnow)
        {
            // Snow blocks do not dim light.
            LightOpacity = 0;
        }
    }
}
