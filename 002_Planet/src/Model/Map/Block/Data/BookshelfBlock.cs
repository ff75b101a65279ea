/*
 * Defines a plain block with the wood material and the base Block behaviour.
 */
namespace Planet.Model.Map.Block.Data
{
    using Material;

    /// <summary>
    /// Bookshelf block.
    /// </summary>
    public class BookshelfBlock : Block
    {
        #region Constructors

        public BookshelfBlock(byte id) : base(id, BlockMaterial.Wood)
        {
        }

        #endregion
    }
}
