using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A trader standing by a shop: a humanoid body that opens the shop ShopId when clicked and
    /// turns to look at a player within 5 blocks. Its skins are "Trader_0" to "Trader_3".
    /// </summary>
    public class TraderEntity : LivingMapEntity, ITraderEntity
    {
        public TraderEntity(IMap map) : base(map)
        {
        }

        public int MaxSkinIndex => 3;

        /// <summary>
        /// 5 blocks, squared.
        /// </summary>
        public int MaxSquareDistanceToLookObject => 25;

        public int ShopId { get; set; }

        public string TextureName => "Trader";
    }
}
