/*
 * Drives the armor toolbox window. It shows the player model with the current skin and held item,
 * lists wearable items from the main inventory, and mirrors armor slot changes onto the view. The
 * constructor subscribes to view clicks and inventory slot changes, then initializes the view. The
 * view's InterfaceInitialized event triggers the first full refresh. Clicks are not applied here
 * but raised as ArmorChanged. The exception is an icon click when the inventory has no room: a
 * message window is shown instead, and the model stays hidden until it closes.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Options;
using Planet.View;
using Planet.View.Game.Toolbox.ArmorWindow;
using Planet.View.Shared.ToolButton;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Inventory;
using Planet.Controller.Shared.AdsTools;
using Planet.Service.ModalWindowsService;
using Planet.Service.Skin;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.ArmorWindow
{
    class ArmorWindowController : ToolboxWindowController, IArmorWindowController
    {
        private readonly IOptions _options;
        private readonly IPlayerController _playerController;
        private readonly ISkinService _skinService;
        private readonly IArmorWindowView _view;
        private readonly IWindowsService _windowsService;
        private readonly IPlayerInventoryController _playerInventoryController;

        public ArmorWindowController(IArmorWindowView view, IViewStack viewStack, IOptions options,
            IPlayerController playerController, ISkinService skinService, IAdsToolsController adsToolsController, IWindowsService windowsService)
            : base(view, viewStack, adsToolsController)
        {
            _view = view;
            _options = options;
            _playerController = playerController;
            _skinService = skinService;
            _windowsService = windowsService;

            // Cached once; every later inventory read goes through this controller's Inventory.
            _playerInventoryController = _playerController.InventoryController;

            view.IconClicked += ViewOnIconClicked;
            view.ToolButtonClicked += ViewOnToolButtonClicked;

            // Removed again in Release; otherwise the inventory would keep calling into a released
            // controller.
            _playerInventoryController.Inventory.InventorySlotChanged += InventoryOnInventorySlotChanged;

            view.InterfaceInitialized += OnInterfaceInitialized;

            
            // Called only after the InterfaceInitialized handler is attached, so that event is
            // caught even if Initialize raises it at once.
            Initialize();
        }

        /// <summary>
        /// Builds a fresh array on each read. It covers main-inventory slots holding any ItemArmor,
        /// plus pumpkin, skull and elytra matched by id, and each entry keeps its inventory index.
        /// For example, wearables at indexes 2 and 9 give two slots carrying 2 and 9.
        /// </summary>
        private InventorySlot[] InventoryArmorContents
        {
            get
            {
                var armors = new List<InventorySlot>();
                for (var i = 0; i < _playerInventoryController.Inventory.MainInventory.Length; i++)
                {
                    var itemStack = _playerInventoryController.Inventory.MainInventory[i];
                    if (itemStack.Item is ItemArmor || itemStack.Item.Id == (int)ItemsEnum.Pumpkin
                        || itemStack.Item.Id == (int)ItemsEnum.Skull || itemStack.Item.Id == (int) ItemsEnum.Elytra)
                    {
                        armors.Add(new InventorySlot(i, itemStack));
                    }
                }
                return armors.ToArray();
            }
        }

        public event Action<IToolButton> ArmorChanged;

        public void EnablePlayerRenderer(bool state)
        {
            _view.EnablePlayerRenderer(state);
        }

        /// <summary>
        /// Pushes the player's currently held item to the model shown in the view.
        /// </summary>
        public void UpdateWeapon()
        {
            if (_playerInventoryController != null)
            {
                _view.SetItemGameObject(_playerInventoryController.CurrentItem);
            }
        }
        

        /// <summary>
        /// Runs after the base show, so renderer, skin and held item match the state at opening
        /// time. The renderer is off while the player is invisible, and the skin is looked up from
        /// options again on every show.
        /// </summary>
        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);

            EnablePlayerRenderer(!_playerController.Invisibility);
            _view.UpdatePlayerSkin(_skinService.GetSkinTextureBySkinProductId(_options.Skin));
            UpdateWeapon();
        }
        

        public override IList<IReleasable> Release()
        {
            // Clearing the event drops all outside subscribers before the base release runs.
            ArmorChanged = null;
            if (_playerInventoryController != null)
            {
                _playerInventoryController.Inventory.InventorySlotChanged -= InventoryOnInventorySlotChanged;
            }
            return base.Release();
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself first, so later closings of the shared message
        /// window leave the player model alone.
        /// </summary>
        private void InventoryIsFullMessageWindowOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= InventoryIsFullMessageWindowOnClosed;
            _view.ShowPlayerModel();
        }

        /// <summary>
        /// Indexes from MaxInventorySize upward are armor slots; subtracting the size gives the
        /// ArmorType. For example, with a size of 36, slot 38 becomes ArmorType value 2. Lower
        /// indexes are main-inventory slots and cause a full refresh, since the wearable list may
        /// have changed.
        /// </summary>
        private void InventoryOnInventorySlotChanged(int slot, ItemStack itemStack)
        {
            var mainInventorySize = _playerInventoryController.Inventory.MaxInventorySize;
            if (slot >= mainInventorySize)
            {
                if (!itemStack.IsEmpty)
                    SetArmor(itemStack, slot);
                else
                    ClearArmorIcon((ArmorType) (slot - mainInventorySize));
            }
            else
                _view.Refresh(_playerInventoryController.Inventory.ArmorInventory, InventoryArmorContents);
        }

        /// <summary>
        /// First full sync once the view reports its interface ready: armor slots, wearable list
        /// and held item.
        /// </summary>
        private void OnInterfaceInitialized()
        {
            _view.Refresh(_playerInventoryController.Inventory.ArmorInventory, InventoryArmorContents);
            _view.SetItemGameObject(_playerInventoryController.CurrentItem);
        }

        /// <summary>
        /// A return value of -1 from FirstAvailableStackIndex means no slot can take the clicked
        /// stack. In that case the full-inventory message is shown and the player model hidden
        /// until the message window closes; otherwise the click is reported through ArmorChanged.
        /// </summary>
        private void ViewOnIconClicked(IToolButton toolButton)
        {
            if (_playerInventoryController.FirstAvailableStackIndex(toolButton.ItemStack) == -1)
            {
                _windowsService.MessageWindowController.ShowInventoryIsFullMessage();
                // Subscribed per failed click; the handler removes itself when the window closes.
                _windowsService.MessageWindowController.Closed += InventoryIsFullMessageWindowOnClosed;
                _view.HidePlayerModel();
            }
            else
                OnArmorChanged(toolButton);
        }

        /// <summary>
        /// Empty armor slots are ignored. A filled one is reported through ArmorChanged without the
        /// room check used for icon clicks.
        /// </summary>
        private void ViewOnToolButtonClicked(IToolButton toolButton)
        {
            if (toolButton.ItemStack.IsEmpty)
                return;
            OnArmorChanged(toolButton);
        }

        private void ClearArmorIcon(ArmorType armorType)
        {
            _view.ClearArmorIcon(armorType);
        }

        private void Initialize()
        {
            _view.Initialize(_playerInventoryController.Inventory.MaxInventorySize, _skinService.GetSkinTextureBySkinProductId(_options.Skin));
        }

        /// <summary>
        /// Raised with the clicked button itself; nothing happens when no one has subscribed.
        /// </summary>
        private void OnArmorChanged(IToolButton toolButton)
        {
            if (ArmorChanged != null)
                ArmorChanged(toolButton);
        }

        private void SetArmor(ItemStack itemStack, int slot)
        {
            _view.SetArmor(itemStack, slot);
        }
        
    }
}
