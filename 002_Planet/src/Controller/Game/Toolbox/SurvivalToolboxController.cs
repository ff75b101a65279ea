/*
 * Survival-mode toolbox that builds on the shared hotbar and inventory handling and manages the
 * extra survival windows: craft, armor, status effects, the private chest and one window per
 * tile-entity type such as chest or furnace. Most of these controllers are resolved lazily, and
 * each is wired to its events only on the call that first resolves it, so handlers are attached
 * once. Slot clicks and closes from these windows are shown in the hotbar's block name label and
 * re-raised as this class's own events, with chunk and block positions where they apply. Whenever
 * the window state is reported while a window is showing, every sub-window is hidden first. The
 * block position of the last opened workbench or tile entity is kept so that a change at that
 * position can close the inventory.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Controller.Game.Toolbox.ArmorWindow;
using Planet.Controller.Game.Toolbox.BrewingWindow;
using Planet.Controller.Game.Toolbox.ChestWindow;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Game.Toolbox.DispenserWindow;
using Planet.Controller.Game.Toolbox.DropperWindow;
using Planet.Controller.Game.Toolbox.FurnaceWindow;
using Planet.Controller.Game.Toolbox.Hotbar;
using Planet.Controller.Game.Toolbox.PrivateChestWindow;
using Planet.Controller.Game.Toolbox.SignWindow;
using Planet.Controller.Game.Toolbox.StatusEffectWindow;
using Planet.Controller.Game.Toolbox.SurvivalInventoryWindow.SurvivalInventoryWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Map.Item;
using Planet.Model.StatusEffects;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.Game.Toolbox;
using Planet.View.Shared.ToolButton;
using protocol;
using Zenject;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public class SurvivalToolboxController : ToolboxController, ISurvivalToolboxController
    {
        private readonly LazyInject<IBrewingWindowController> _brewingWindowController;
        private readonly LazyInject<IDispenserWindowController> _dispenserWindowController;
        private readonly LazyInject<IDropperWindowController> _dropperWindowController;
        private readonly LazyInject<IFurnaceWindowController> _furnaceWindowController;
        private readonly ISurvivalInventoryWindowController _inventoryWindowController;
        private readonly LazyInject<IPrivateChestWindowController> _privateChestWindowController;
        private readonly LazyInject<IStatusEffectsWindowController> _statusEffectsWindowController;
        private LazyInject<IArmorWindowController> _armorWindowController;
        private LazyInject<IChestWindowController> _chestWindowController;
        private ICraftWindowController _craftWindowController;
        /// <summary>
        /// Tile-entity windows created so far, keyed by type; only ShowTileEntityWindow fills it,
        /// so a type that was never shown has no entry.
        /// </summary>
        private Dictionary<TileEntityType, ITileEntityWindowController> _tileEntityWindows = new Dictionary<TileEntityType, ITileEntityWindowController>();
        /// <summary>
        /// Window that UpdateTileEntityView refreshes when called without data; set on show and
        /// cleared when a tile-entity or private-chest window closes.
        /// </summary>
        private ITileEntityWindowController _openedTileEntityWindowController;
        /// <summary>
        /// Block position of the open workbench or tile-entity window; null when there is none,
        /// cleared by CloseInventory and compared by TryCloseInventoryAt.
        /// </summary>
        private Vector3i? _openedToolboxWindowPosition;

        public SurvivalToolboxController(IToolboxView view, IHotbarController hotbarController,
            ISurvivalInventoryWindowController inventoryWindowController, ICraftWindowController craftWindowController,
            LazyInject<IArmorWindowController> armorWindowController,
            LazyInject<IFurnaceWindowController> furnaceWindowController, LazyInject<IChestWindowController> chestWindowController,
            LazyInject<IBrewingWindowController> brewingWindowController,
            IDelayedStartLauncher delayedStartLauncher,
            LazyInject<IStatusEffectsWindowController> statusEffectsWindowController,
            LazyInject<IPrivateChestWindowController> privateChestWindowController,
            LazyInject<ISignWindowController> signWindowController, LazyInject<IDropperWindowController> dropperWindowController,
            LazyInject<IDispenserWindowController> dispenserWindowController)
            : base(view, hotbarController, inventoryWindowController, delayedStartLauncher, signWindowController)
        {
            _inventoryWindowController = inventoryWindowController;

            _craftWindowController = craftWindowController;

            _armorWindowController = armorWindowController;
            _furnaceWindowController = furnaceWindowController;
            _brewingWindowController = brewingWindowController;
            _statusEffectsWindowController = statusEffectsWindowController;

            // The inventory and craft windows are injected directly, so their events are wired
            // here; the lazily resolved windows are wired when they are first resolved.
            _inventoryWindowController.ButtonClicked += InventoryWindowControllerOnButtonClicked;

            _chestWindowController = chestWindowController;
            _privateChestWindowController = privateChestWindowController;

            _dropperWindowController = dropperWindowController;
            _dispenserWindowController = dispenserWindowController;

            HotbarController.ToolButtonLongPress += HotbarControllerOnToolButtonLongPress;
            InventoryWindowController.ToolButtonLongPressed += InventoryWindowControllerOnToolButtonLongPressed;

            _inventoryWindowController.SetArmorButtonState(true);
            // Closing the craft window reports the window state as off, which also hides every
            // other sub-window through the OnToolboxWindowStateChanged override.
            _craftWindowController.Closed += ToolboxWindowOnClosed;
        }

        /// <summary>
        /// Copied from the hotbar in Initialize, so it stays zero until then.
        /// </summary>
        public int HotbarWidth { get; private set; }

        public event Action<IToolButton> ArmorChanged;
        public event Action<IToolButton> InventoryToolButtonLongPressed;
        public event Action<ItemStack, int, bool, int> PrivateChestSlotClicked;
        /// <summary>
        /// Arguments are the chunk position, block position, clicked stack resized to the moved
        /// count, slot index, whether the move goes to the player inventory, and the target slot,
        /// as raised by the tile-entity window.
        /// </summary>
        public event Action<Vector2i, Vector3i, ItemStack, int, bool, int> TileEntitySlotClicked;
        public event Action<Vector2i, Vector3i> TileEntityWindowControllerClosed;
        
        /// <summary>
        /// Unhooks the handlers added in the constructor, then extends the base list with each
        /// sub-window that was actually created: status effects and armor only if resolved, the
        /// craft window always, every cached tile-entity window and the private chest if resolved.
        /// The fields are nulled afterwards; UpdateCraftWindow skips its work once the craft window
        /// is nulled this way.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            _inventoryWindowController.ButtonClicked -= InventoryWindowControllerOnButtonClicked;
            HotbarController.ToolButtonLongPress -= HotbarControllerOnToolButtonLongPress;
            InventoryWindowController.ToolButtonLongPressed -= InventoryWindowControllerOnToolButtonLongPressed;
            
            IList<IReleasable> controllers = base.Release();

            if (_statusEffectsWindowController.HasValue)
            {
                controllers.Add(_statusEffectsWindowController.Value);
            }
            
            if (_armorWindowController.HasValue)
            {
                controllers.Add(_armorWindowController.Value);
            }

            controllers.Add(_craftWindowController);

            // Chest, furnace, brewing, dropper and dispenser windows are released through this
            // cache, so only types that were shown are included.
            foreach (ITileEntityWindowController tileEntityWindowController in _tileEntityWindows.Values)
                controllers.Add(tileEntityWindowController);
            
            if (_privateChestWindowController.HasValue)
            {
                controllers.Add(_privateChestWindowController.Value);
            }

            _craftWindowController = null;

            _armorWindowController = null;
            _chestWindowController = null;

            _tileEntityWindows = null;
            
            return controllers;
        }

        /// <summary>
        /// Closes only when the remembered position matches: a workbench opened at (4, 10, -2) is
        /// closed by a call with (4, 10, -2) and left open by (4, 11, -2). With no remembered
        /// position nothing happens.
        /// </summary>
        public void TryCloseInventoryAt(Vector3i position3I)
        {
            if (!_openedToolboxWindowPosition.HasValue)
            {
                return;
            }

            if (position3I == _openedToolboxWindowPosition)
            {
                CloseInventory();
            }
        }

        /// <summary>
        /// Closes the inventory window if any toolbox window is up, then reports the state as off,
        /// which hides the remaining sub-windows; when the state is already off the base guard
        /// turns the report into a no-op. Clearing the position stops TryCloseInventoryAt from
        /// matching afterwards.
        /// </summary>
        public void CloseInventory()
        {
            if (WindowIsShowing)
            {
                InventoryWindowController.Close(false);
            }

            OnToolboxWindowStateChanged(false);
            _openedToolboxWindowPosition = null;
        }

        /// <summary>
        /// Acts only on an armor window that is already resolved and shown, so this call never
        /// creates the window.
        /// </summary>
        public void EnablePlayerRendererInArmorWindow(bool state)
        {
            if (_armorWindowController.HasValue && _armorWindowController.Value.IsShown)
                _armorWindowController.Value.EnablePlayerRenderer(state);
        }

        /// <summary>
        /// The first call resolves the private chest window and wires its slot and close events
        /// once. Unlike a tile-entity window, it records no block position, but it does become the
        /// target of UpdateTileEntityView without data.
        /// </summary>
        public void ShowPrivateChest()
        {
            if (!_privateChestWindowController.HasValue)
            {
                _privateChestWindowController.Value.PrivateChestSlotClicked += OnPrivateChestSlotClicked;
                _privateChestWindowController.Value.Closed += PrivateChestWindowControllerOnClosed;
            }

            WindowIsShowing = true;
            _privateChestWindowController.Value.Show();
            _openedTileEntityWindowController = _privateChestWindowController.Value;
        }

        /// <summary>
        /// Reuses the cached window for this type, or resolves the matching lazy controller, wires
        /// its close and slot events once and caches it; a type outside the five handled cases
        /// throws ArgumentOutOfRangeException. The window is then shown, becomes the target of
        /// UpdateTileEntityView without data, and its position is kept for TryCloseInventoryAt.
        /// </summary>
        public void ShowTileEntityWindow(TileEntityType tileEntityType, Vector3i position)
        {
            WindowIsShowing = true;

            if (!_tileEntityWindows.TryGetValue(tileEntityType, out var tileEntityWindow))
            {
                switch (tileEntityType)
                {
                    case TileEntityType.Chest:
                        tileEntityWindow = _chestWindowController.Value;
                        break;
                    case TileEntityType.Furnace:
                        tileEntityWindow = _furnaceWindowController.Value;
                        break;
                    case TileEntityType.Brewing:
                        tileEntityWindow = _brewingWindowController.Value;
                        break;
                    case TileEntityType.Dropper:
                        tileEntityWindow = _dropperWindowController.Value;
                        break;
                    case TileEntityType.Dispenser:
                        tileEntityWindow = _dispenserWindowController.Value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(tileEntityType), tileEntityType, null);
                }

                tileEntityWindow.Closed += TileEntityWindowControllerOnClosed;
                tileEntityWindow.TileEntitySlotClicked += OnTileEntitySlotClicked;

                _tileEntityWindows.Add(tileEntityType, tileEntityWindow);
            }

            tileEntityWindow.Show();
            _openedTileEntityWindowController = tileEntityWindow;

            _openedToolboxWindowPosition = position;
        }

        /// <summary>
        /// The workbench opens the craft window with every recipe type, whereas the inventory's
        /// craft button opens it with simple recipes only; the position is remembered the same way
        /// as a tile entity's.
        /// </summary>
        public void ShowWorkbenchWindow(Vector3i position3I)
        {
            WindowIsShowing = true;
            _craftWindowController.Show(CraftRecipeType.All);
            _openedToolboxWindowPosition = position3I;
        }

        public void UpdateCraftWindow(bool enableCraftButton = false)
        {
            // Null-conditional because Release sets the craft window to null.
            _craftWindowController?.UpdateView(enableCraftButton);
        }

        /// <summary>
        /// Resolves the status effects window on first use even when it is not being shown, wiring
        /// its close event once, then passes the list on.
        /// </summary>
        public void UpdateStatusEffects(List<StatusEffect> list)
        {
            if (!_statusEffectsWindowController.HasValue)
            {
                _statusEffectsWindowController.Value.Closed += ToolboxWindowOnClosed;
            }

            _statusEffectsWindowController.Value.UpdateStatusEffects(list);
        }

        /// <summary>
        /// With no data, refreshes the open tile-entity or private-chest window, if there is one.
        /// With data, the converted block type selects the cached window of that type, which need
        /// not be the open one; a type that was never shown has no cache entry and is logged as an
        /// error instead.
        /// </summary>
        public void UpdateTileEntityView(pBlockEntity blockEntity = null)
        {
            if (blockEntity is null)
            {
                if (_openedTileEntityWindowController != null)
                    _openedTileEntityWindowController.Update();

                return;
            }

            if (_tileEntityWindows.ContainsKey(blockEntity.type.ToTileEntityType()))
            {
                _tileEntityWindows[blockEntity.type.ToTileEntityType()].Update(blockEntity);
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.GUI, $"Can't find {blockEntity.type} in {nameof(_tileEntityWindows)}", true);
            }
        }

        /// <summary>
        /// Checks the view's shown flag rather than the controller's, and never resolves the armor
        /// window.
        /// </summary>
        public void UpdateWeaponInArmorWindow()
        {
            if (_armorWindowController.HasValue && _armorWindowController.Value.View.IsShown)
            {
                _armorWindowController.Value.UpdateWeapon();
            }
        }

        /// <summary>
        /// Hides the survival sub-windows before the base hides the sign and inventory windows and
        /// closes the hotbar.
        /// </summary>
        public override void Close()
        {
            CloseToolboxWindows();
            base.Close();
        }

        /// <summary>
        /// HotbarWidth is read only after the base has initialized the hotbar with the inventory,
        /// and the craft window is initialized after that.
        /// </summary>
        public override void Initialize(Model.Inventory.IInventoryPlayer inventory)
        {
            base.Initialize(inventory);

            HotbarWidth = HotbarController.HotbarWidth;
            _craftWindowController.Initialize();
        }

        /// <summary>
        /// Mirrors the selected slot in the survival inventory window; when selectSlot is false,
        /// only the hotbar is updated.
        /// </summary>
        public override void UpdateAndSelectHotBarSlot(int slot, bool selectSlot = true)
        {
            base.UpdateAndSelectHotBarSlot(slot, selectSlot);
            if (selectSlot)
                _inventoryWindowController.SelectSlot(slot);
        }

        /// <summary>
        /// Puts the changed item's name in the hotbar label before re-raising the change.
        /// </summary>
        private void ArmorWindowControllerOnArmorChanged(IToolButton toolButton)
        {
            SetBlockNameText(toolButton.ItemStack.ItemName);
            ArmorChanged?.Invoke(toolButton);
        }

        /// <summary>
        /// Long presses from the hotbar and from the inventory window are re-raised through the
        /// same InventoryToolButtonLongPressed event.
        /// </summary>
        private void HotbarControllerOnToolButtonLongPress(IToolButton toolButton)
        {
            OnInventoryToolButtonLongPress(toolButton);
        }

        /// <summary>
        /// Hides the inventory window and opens the chosen sub-window in its place; the armor and
        /// status windows are resolved and wired once on their first click. Any other button type
        /// throws. It is virtual, so a subclass can change how buttons are handled.
        /// </summary>
        protected virtual void InventoryWindowControllerOnButtonClicked(SurvivalInventoryWindowButtonType buttonType)
        {
            _inventoryWindowController.Hide();
            switch (buttonType)
            {
                case SurvivalInventoryWindowButtonType.Armor:
                    if (!_armorWindowController.HasValue)
                    {
                        _armorWindowController.Value.Closed += ToolboxWindowOnClosed;
                        _armorWindowController.Value.ArmorChanged += ArmorWindowControllerOnArmorChanged;
                    }

                    _armorWindowController.Value.ShowView();
                    break;
                case SurvivalInventoryWindowButtonType.Craft:
                    _craftWindowController.Show(CraftRecipeType.Simple);
                    break;
                case SurvivalInventoryWindowButtonType.StatusEffect:
                    if (!_statusEffectsWindowController.HasValue)
                    {
                        _statusEffectsWindowController.Value.Closed += ToolboxWindowOnClosed;
                    }

                    _statusEffectsWindowController.Value.ShowView();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(buttonType));
            }
        }

        private void InventoryWindowControllerOnToolButtonLongPressed(IToolButton toolButton)
        {
            OnInventoryToolButtonLongPress(toolButton);
        }

        /// <summary>
        /// Shows the clicked item's name in the hotbar label, then re-raises the click with its
        /// arguments unchanged.
        /// </summary>
        private void OnPrivateChestSlotClicked(ItemStack itemStack, int index, bool toPlayerInventory, int targetSlot)
        {
            SetBlockNameText(itemStack.ItemName);
            PrivateChestSlotClicked?.Invoke(itemStack, index, toPlayerInventory, targetSlot);
        }

        /// <summary>
        /// Same as the private chest click, but it also carries the tile entity's chunk and block
        /// positions.
        /// </summary>
        private void OnTileEntitySlotClicked(Vector2i chunkPosition, Vector3i blockPosition, ItemStack itemStack, int index, bool toPlayerInventory, int targetSlot)
        {
            SetBlockNameText(itemStack.ItemName);
            TileEntitySlotClicked?.Invoke(chunkPosition, blockPosition, itemStack, index, toPlayerInventory, targetSlot);
        }

        /// <summary>
        /// Clears the open window before reporting the state as off, so a later
        /// UpdateTileEntityView without data does nothing.
        /// </summary>
        private void PrivateChestWindowControllerOnClosed()
        {
            _openedTileEntityWindowController = null;
            ToolboxWindowOnClosed();
        }

        /// <summary>
        /// After the state change, also passes the closed tile entity's chunk and block positions
        /// on to listeners.
        /// </summary>
        private void TileEntityWindowControllerOnClosed(Vector2i chunkPosition, Vector3i blockPosition)
        {
            _openedTileEntityWindowController = null;
            ToolboxWindowOnClosed();
            OnTileEntityWindowControllerClosed(chunkPosition, blockPosition);
        }

        private void ToolboxWindowOnClosed()
        {
            OnToolboxWindowStateChanged(false);
        }

        /// <summary>
        /// Hides every sub-window first whenever a window is currently showing, then lets the base
        /// update the flag and raise WindowStateChanged.
        /// </summary>
        protected override void OnToolboxWindowStateChanged(bool state)
        {
            if (WindowIsShowing)
                CloseToolboxWindows();

            base.OnToolboxWindowStateChanged(state);
        }

        /// <summary>
        /// Hides only windows that exist: the craft window when shown, the armor, status and
        /// private chest windows only if resolved, and each cached tile-entity window; nothing is
        /// resolved here.
        /// </summary>
        private void CloseToolboxWindows()
        {
            if (_craftWindowController.IsShown)
                _craftWindowController.Hide();

            if (_armorWindowController.HasValue)
                _armorWindowController.Value.Hide();

            if (_statusEffectsWindowController.HasValue)
                _statusEffectsWindowController.Value.Hide();

            foreach (var windowController in _tileEntityWindows.Values) windowController.Hide();

            if (_privateChestWindowController.HasValue)
                _privateChestWindowController.Value.Hide();
        }

        private void OnInventoryToolButtonLongPress(IToolButton toolButton)
        {
            InventoryToolButtonLongPressed?.Invoke(toolButton);
        }

        private void OnTileEntityWindowControllerClosed(Vector2i chunkPosition, Vector3i blockPosition)
        {
            TileEntityWindowControllerClosed?.Invoke(chunkPosition, blockPosition);
        }
    }
}
