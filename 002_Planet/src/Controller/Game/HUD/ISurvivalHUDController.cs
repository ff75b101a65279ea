/*
 * Contract for the survival HUD, combining IHUDController with IReleasable. Its events pass on
 * inventory, chest and tile entity slot clicks, armor changes, item drops, respawn and region map
 * closing. Its setters take plain int values for health, hunger, oxygen, armor and absorption. Its
 * other calls open, close or refresh the inventory, private chest, workbench, tile entity, store,
 * craft and region map windows. BackgroundBlockController exposes the survival
 * IBackgroundBlockController through the HUD.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map.Item;
using Planet.Model.StatusEffects;
using Planet.Tools.Map;
using Planet.View.Shared.ToolButton;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD
{
    public interface ISurvivalHUDController : IHUDController, IReleasable
    {
        event Action<IToolButton> ArmorChanged;
        event Action<ItemStack, int> DropItem;
        /// <summary>
        /// Has the same WindowButtonType and pMapRegion shape as
        /// IRegionsMapWindowController.Closed.
        /// </summary>
        event Action<WindowButtonType, pMapRegion> MapRegionsWindowClosed;
        event Action PlayerRespawn;
        /// <summary>
        /// Has the same (ItemStack, int, bool, int) shape as the events of this name on
        /// ISurvivalToolboxController and IPrivateChestWindowController, so a handler of one can
        /// forward to the other.
        /// </summary>
        event Action<ItemStack, int, bool, int> PrivateChestSlotClicked;
        /// <summary>
        /// Takes a Vector2i, a Vector3i, an ItemStack, an int, a bool and an int. These come in the
        /// same order as TileEntitySlotClicked on ISurvivalToolboxController and
        /// ITileEntityWindowController.
        /// </summary>
        event Action<Vector2i, Vector3i, ItemStack, int, bool, int> TileEntitySlotClicked;
        event Action<Vector2i, Vector3i> TileEntityWindowControllerClosed;
        
        Survival.IBackgroundBlockController BackgroundBlockController { get; }
        
        void ClearSystemMessages();
        void CloseAchievementsViews();
        void CloseInventory();
        void DisableAchievementsButton();
        void EnableCross(bool state);
        void EnablePlayerRendererInArmorWindow(bool activate);
        void InitializeAchievementsButton();
        void PlayHungerStatsAnimation();
        void PlayLivesStatsAnimation();
        void SetAbsorption(int absorption);
        void SetArmor(int armor);
        /// <summary>
        /// Pairs the inBattle flag with tillTick, which is a long rather than an int.
        /// </summary>
        void SetBattleMode(bool inBattle, long tillTick);
        /// <summary>
        /// isPoisoned defaults to false, as it does in SetHunger.
        /// </summary>
        void SetHealth(int health, bool isPoisoned = false);
        void SetHunger(int hunger, bool isPoisoned = false);
        void SetOxygen(int oxygen);
        void SetRangeWeaponAimingState(bool isAiming);
        /// <summary>
        /// Takes the same arguments as IRegionsMapWindowController.Show.
        /// </summary>
        void ShowMapRegionsWindow(System.Collections.Generic.List<pMapRegion> pMapRegions, bool showHomeButton);
        void ShowOxygenStats(bool state);
        void ShowPrivateChest();
        void ShowTileEntityWindow(TileEntityType tileEntityType, Vector3i position);
        void ShowWorkbenchWindow(Vector3i position3I);
        void TryCloseInventoryAt(Vector3i position3I);
        /// <summary>
        /// enableCraftButton defaults to false, as in ISurvivalToolboxController.UpdateCraftWindow
        /// and ICraftWindowController.UpdateView.
        /// </summary>
        void UpdateCraftWindow(bool enableCraftButton = false);
        void UpdateStatusEffect(System.Collections.Generic.List<StatusEffect> list);
        void UpdateStoreWindow();
        /// <summary>
        /// blockEntity defaults to null, matching ISurvivalToolboxController.UpdateTileEntityView.
        /// </summary>
        void UpdateTileEntityView(pBlockEntity blockEntity = null);
        void UpdateWeaponInArmorWindow();
        
    }
}
