/*
 * Extends the craft window contract with a RecipeListItemClicked bool event, the CraftButton
 * transform, a current recipe setter taking an int id, and a stop-blinking call.
 */
using System;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.CraftWindow
{
    public interface ITutorialCraftWindowController : ICraftWindowController
    {
        event Action<bool> RecipeListItemClicked;
        
        ITransform CraftButton { get; }
        
        void SetCurrentRecipe(int itemid);
        void StopBlinkCraftGroup();
    }
}
