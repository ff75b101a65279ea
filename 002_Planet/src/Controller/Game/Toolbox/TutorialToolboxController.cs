/*
 * Extends the survival toolbox with hooks the tutorial needs: it re-raises recipe list clicks from
 * the tutorial craft window, raises ToolboxShowing after the base has handled an inventory window
 * button, exposes transforms of the craft buttons, the hotbar inventory button and workbench
 * slots, and lets the tutorial toggle the armor and status effects buttons and stop blinking. All
 * window controllers are passed to the base; the tutorial inventory and craft window controllers
 * are also kept here for the tutorial-only calls.
 */
using Planet.Controller.Game.Toolbox.ArmorWindow;
using Planet.Controller.Game.Toolbox.BrewingWindow;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Game.Toolbox.ChestWindow;
using Planet.Controller.Game.Toolbox.DropperWindow;
using Planet.Controller.Game.Toolbox.DispenserWindow;
using Planet.Controller.Game.Toolbox.FurnaceWindow;
using Planet.Controller.Game.Toolbox.Hotbar;
using Planet.Controller.Game.Toolbox.InventoryWindow.TutorialInventoryWindow;
using Planet.Controller.Game.Toolbox.PrivateChestWindow;
using Planet.Controller.Game.Toolbox.SignWindow;
using Planet.Controller.Game.Toolbox.StatusEffectWindow;
using Planet.Enums.View;
using Planet.View.Game.Toolbox;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public class TutorialToolboxController : SurvivalToolboxController, ITutorialToolboxController
    {
        private readonly ITutorialCraftWindowController _craftWindowController;
        private readonly ITutorialInventoryWindowController _inventoryWindowController;

        /// <summary>
        /// Several windows arrive as Zenject LazyInject wrappers and go to the base unchanged, so
        /// they are resolved only when first used.
        /// </summary>
        public TutorialToolboxController(IToolboxView view, IHotbarController hotbarController, ITutorialInventoryWindowController inventoryWindowController, ITutorialCraftWindowController tutorialCraftWindowController, 
                                         Zenject.LazyInject<IArmorWindowController> armorWindowController, Zenject.LazyInject<IFurnaceWindowController> furnaceWindowController, 
                                         Zenject.LazyInject<IChestWindowController> chestWindowController, Zenject.LazyInject<IBrewingWindowController> brewingWindowController, IDelayedStartLauncher delayedStartLauncher,
                                         Zenject.LazyInject<IStatusEffectsWindowController> statusEffectsWindowController, 
                                         Zenject.LazyInject<IPrivateChestWindowController> privateChestWindowController, Zenject.LazyInject<ISignWindowController> signWindowController, Zenject.LazyInject<IDropperWindowController> dropperWindowController, Zenject.LazyInject<IDispenserWindowController> dispenserWindowController) 
            : base(view, hotbarController, inventoryWindowController, tutorialCraftWindowController, armorWindowController, furnaceWindowController, 
                   chestWindowController, brewingWindowController, delayedStartLauncher, statusEffectsWindowController, privateChestWindowController, signWindowController, dropperWindowController, dispenserWindowController)
        {
            _inventoryWindowController = inventoryWindowController;
            _craftWindowController = tutorialCraftWindowController;
            // The craft window's recipe clicks are forwarded through RecipeListItemClicked with
            // the same bool.
            _craftWindowController.RecipeListItemClicked += CraftWindowControllerOnRecipeListItemClicked;
        }

        public event System.Action<bool> RecipeListItemClicked;
        public event System.Action<SurvivalInventoryWindowButtonType> ToolboxShowing;
        
        /// <summary>
        /// The craft button of the inventory window, as opposed to the one inside the craft window
        /// below.
        /// </summary>
        public ITransform CraftButton
        {
            get { return _inventoryWindowController.CraftButton; }
        }
        
        public ITransform CraftButtonInCraftWindow
        {
            get { return _craftWindowController.CraftButton; }
        }

        public ITransform InventoryButton
        {
            // The hotbar's inventory button, reached through the base's HotbarController.
            get { return HotbarController.InventoryButton; }
        }

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            // Tutorial events are cleared before the base release.
            ToolboxShowing = null;
            RecipeListItemClicked = null;
            return base.Release();
        }

        public void EnableArmorButton(bool value)
        {
            _inventoryWindowController.SetArmorButtonState(value);
        }

        public void EnableStatusEffectsButton(bool value)
        {
            _inventoryWindowController.SetStatusEffectsButtonState(value);
        }

        public ITransform GetWorkbenchSlotTransform(int slot)
        {
            // Workbench slot transforms come from the hotbar, not from the craft window.
            return HotbarController.GetWorkbenchSlotTransform(slot);
        }
        
        public void SetCurrentRecipeId(int itemId)
        {
            _craftWindowController.SetCurrentRecipe(itemId);
        }

        public void StopBlinkCraftGroup()
        {
            _craftWindowController.StopBlinkCraftGroup();
        }
        
        /// <summary>
        /// Calls the same craft window method as StopBlinkCraftGroup.
        /// </summary>
        public void StopBlinking()
        {
            _craftWindowController.StopBlinkCraftGroup();
        }

        private void CraftWindowControllerOnRecipeListItemClicked(bool checkCorrectRecipe)
        {
            if (RecipeListItemClicked != null)
            {
                RecipeListItemClicked(checkCorrectRecipe);
            }
        }

        protected override void InventoryWindowControllerOnButtonClicked(SurvivalInventoryWindowButtonType buttonType)
        {
            // Base handling runs first, so ToolboxShowing listeners are told after the button has
            // been acted on, and they receive the same button type.
            base.InventoryWindowControllerOnButtonClicked(buttonType);

            if (ToolboxShowing != null)
            {
                ToolboxShowing(buttonType);
            }
        }
    }
}
