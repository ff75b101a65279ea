/*
 * A bowl is a plain item that carries only its id.
 */
namespace Planet.Model.Map.Item.Data
{
    public class ItemBowl : Item
    {
        public ItemBowl(short id) : base(id) { }
    }
}
