/*
 * Tutorial variant: digging always takes half of DefaultDigSpeed regardless of block or penalty.
 * Init ignores the saved hotbar and inventory and leaves the model cleared, without filling
 * HotBar.
 */
namespace Planet.Controller.Inventory
{
    public class TutorialInventoryController : SurvivalInventoryController
    {
        public TutorialInventoryController(Model.Inventory.IInventoryPlayer inventorySurvival) : base(inventorySurvival)
        {
        }

        public override float GetCurrentToolDigTime(Model.Map.Block.Block block, int timePenalty)
        {
            return DefaultDigSpeed * 0.5f;
        }

        public override void Init(System.Collections.Generic.List<int> hotbar,
            Model.Map.Item.ItemStack[] inventory = null)
        {
            Inventory.ClearAll();
        }
    }
}
