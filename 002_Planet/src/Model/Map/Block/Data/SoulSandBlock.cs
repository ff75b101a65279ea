namespace Planet.Model.Map.Block.Data
{
    using Material;

    /// <inheritdoc />
    /// <summary>
    /// Model of digging block.
    /// </summary>
    public class SoulSandBlock : Block
    {
        /// <summary>
        /// Soul sand uses the sand material and keeps all default block behaviour.
        /// </summary>
        public SoulSandBlock(byte id) : base(id, BlockMaterial.Sand)
        {
        }
    }
}
