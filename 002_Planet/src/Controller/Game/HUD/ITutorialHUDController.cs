/*
 * Extends the survival HUD contract with tutorial controls. These are blink and stop-blink calls
 * for single HUD parts, and blocking of the HUD, the inventory and the craft window. It also adds
 * goal messages, a SkipTutorialClicked event and a Reset call. IsToolboxShowing is read-only.
 */
using System;
using Planet.Controller.Game.Survival;

namespace Planet.Controller.Game.HUD
{
    public interface ITutorialHUDController : ISurvivalHUDController
    {
        event Action SkipTutorialClicked;
        bool IsToolboxShowing { get; }
        
        void BlinkCraftButton();
        void BlinkInventory();
        void BlinkJoystick();
        void BlinkJumpButton();
        void BlinkSneakButton();
        /// <summary>
        /// Takes a workbench slot index together with a selected flag.
        /// </summary>
        void BlinkWorkbenchSlot(int index, bool selected);
        void BlockCraftWindowShow(bool value);
        void BlockHUD();
        void BlockInventoryShow(bool value);
        void DisposeAllOutline();
        void HideHudBlinking();
        void InitializeSkipButton();
        void ProcessF3ButtonPressed();
        void Reset();
        void SetCurrentRecipeId(int itemId);
        void ShowGoalComplete();      
        void ShowGoalDescription(string description);
        void ShowHudBlinking();
        void StopBlinking();
        void StopBlinkingInventory();
        void UnblockHUD();
    }
}
