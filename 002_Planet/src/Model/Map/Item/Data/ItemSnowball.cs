
namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Snow ball model representation
    /// </summary>
    public class ItemSnowball : Item
    {
        #region Constructor

        /// <summary>
        /// Snowballs stack to 16.
        /// </summary>
        public ItemSnowball(short id) : base(id)
        {
            MaxStackSize = 16;
        }

        #endregion
    }
}
