/*
 * Defines a Block subclass that only forwards its constructor arguments; GlassBlock and IceBlock
 * derive from it.
 */
namespace Planet.Model.Map.Block.Data
{
    using Material;

    /// <summary>
    /// Breakable block class.
    /// </summary>
    public class BreakableBlock : Block
    {

        #region Constructors

        public BreakableBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        #endregion
    }
}
