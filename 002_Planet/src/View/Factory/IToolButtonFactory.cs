using Zenjector.Interface;

using Planet.Model.Inventory;
using Planet.View.Shared.ToolButton;

namespace Planet.View.Factory
{
    /// <summary>
    /// Creates tool buttons for the inventory and the toolbar. Reuse existing buttons with
    /// UpdateToolButton instead of creating new ones.
    /// </summary>
    public interface IToolButtonFactory : IGenericFactory<IToolButton>
    {
        /// <summary>
        /// Creates IToolButton inside inventory.
        /// </summary>
        /// <param name="parent">Parent transform.</param>
        /// <param name="name">The name.</param>
        /// <param name="inventorySlot">The inventory slot.</param>
        /// <param name="uiScrollView">UIScrollView component is required to clip object if it is out of scroll view bounds.</param>
        /// <param name="count">Counter.</param>
        /// <param name="alpha">Tool button alpha.</param>
        /// <param name="processingPressedEvent">Flag to disable default behaviour on tool button press.</param>
        T CreateToolButton<T>(ITransform parent, string name, InventorySlot inventorySlot, UIScrollView uiScrollView = null, byte count = 0, float alpha = 1, bool processingPressedEvent = false) where T : IToolButton;

        /// <summary>
        /// Creates default item inside toolbar.
        /// </summary>
        /// <param name="parent">Parent to root transform.</param>
        /// <param name="name">The name.</param>
        /// <param name="index">Inventory index.</param>
        /// <param name="processedPressedEvent">Flag to disable default behaviour on tool button press.</param>
        T CreateToolButton<T>(ITransform parent, string name = "ToolButton", int index = 0, bool processedPressedEvent = false) where T : IToolButton;

        /// <summary>
        /// Updates default item inside inventory window.
        /// </summary>
        /// <param name="toolButton">Instance of tool button object which should be updated.</param>
        /// <param name="name">The name.</param>
        /// <param name="inventorySlot">The inventory slot.</param>
        /// <param name="alpha">Tool button alpha.</param>
        /// <param name="processedPressedEvent">Flag to disable default behaviour on tool button press.</param>
        void UpdateToolButton(IToolButton toolButton, string name, InventorySlot inventorySlot, float alpha = 1, bool processedPressedEvent = false);
    }
}
