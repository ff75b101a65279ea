/*
 * Tutorial extension of the survival toolbox contract. It exposes the craft and inventory button
 * transforms, switches for the armor and status effects buttons, workbench slot transforms by
 * index, a recipe id setter and blink-stopping calls. ToolboxShowing reports a
 * SurvivalInventoryWindowButtonType.
 */
using System;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public interface ITutorialToolboxController : ISurvivalToolboxController
    {
        event Action<bool> RecipeListItemClicked;
        event Action<SurvivalInventoryWindowButtonType> ToolboxShowing;

        ITransform CraftButton { get; }
        ITransform CraftButtonInCraftWindow { get; }
        ITransform InventoryButton { get; }
        
        void EnableArmorButton(bool value);
        void EnableStatusEffectsButton(bool value);
        ITransform GetWorkbenchSlotTransform(int slot);
        void SetCurrentRecipeId(int itemId);
        void StopBlinkCraftGroup();
        void StopBlinking();

    }
}
