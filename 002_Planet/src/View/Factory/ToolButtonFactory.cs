/*
 * Creates tool buttons through the DI container's generic factory and initializes them with a
 * parent, a name, an inventory slot and display options. An index-only overload builds the slot
 * itself. UpdateToolButton re-applies the same kind of settings to an existing button.
 */
using Planet.Model.Inventory;
using Planet.View.Shared.ToolButton;
using Zenjector.Interface;

namespace Planet.View.Factory
{
  public class ToolButtonFactory : Zenjector.GenericFactory<IToolButton>, IToolButtonFactory
  {
    public ToolButtonFactory(Zenject.DiContainer container) : base(container)
    {

    }

    public T CreateToolButton<T>(ITransform parent, string name, InventorySlot inventorySlot, UIScrollView uiScrollView = null, byte count = 0, float alpha = 1.0f, bool processingPressedEvent = false) where T : IToolButton
    {
      var toolButton = Create<T>();
      toolButton.Initialize(parent, name, inventorySlot, alpha, uiScrollView, processingPressedEvent);
      return toolButton; 
    }

    public T CreateToolButton<T>(ITransform parent, string name = "ToolButton", int index = 0, bool processingPressedEvent = false) where T : IToolButton
    {
      // Builds a slot from index and passes no scroll view, count 0 and alpha 1.
      return CreateToolButton<T>(parent, name, new InventorySlot(index), null, 0, 1.0f, processingPressedEvent);
    }
    
    public void UpdateToolButton(IToolButton toolButton, string name, InventorySlot inventorySlot, float alpha = 1.0f, bool processingPressedEvent = false)
    {
      toolButton.Update(name, inventorySlot, alpha, processingPressedEvent);
    }
  }
}
