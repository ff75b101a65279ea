/*
 * Toolbox window contract shown for a CraftRecipeType, with Initialize and a WorkbenchIsOpen flag.
 * UpdateView takes a craft button flag that defaults to false.
 */
using Planet.Enums;

namespace Planet.Controller.Game.Toolbox.CraftWindow
{
    public interface ICraftWindowController : IToolboxWindowController
    {
        bool WorkbenchIsOpen { get; }
        
        void Show(CraftRecipeType craftRecipeType);
        void UpdateView(bool enableCraftButton = false);
        void Initialize();
    }
}
