/*
 * Defines a breakable ice-material block whose constructor sets its light opacity to 3.
 */
namespace Planet.Model.Map.Block.Data
{
    using Material;

    /// <summary>
    /// Ice block.
    /// </summary>
    public class IceBlock : BreakableBlock
    {
        #region Constructors

        public IceBlock(byte id) : base(id, BlockMaterial.Ice)
        {
            LightOpacity = 3;
        }

        #endregion
    }
}
