/*
 * Shared toolbox logic for the hotbar and the inventory window. It forwards settings and updates
 * to the hotbar, re-raises tool button clicks, and uses WindowIsShowing to track whether any
 * toolbox window is open, announcing changes through WindowStateChanged. Readiness runs in a fixed
 * order: SetHotbarAnchor or SetOffset subscribes to the hotbar's Ready, the first Ready builds the
 * inventory palette and shows the window, and a delayed action then repositions and hides it and
 * raises Ready. Subclasses extend Release, Close, Initialize and the state-change hook, and the
 * sign window is resolved lazily on its first display.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Game.Toolbox.Hotbar;
using Planet.Controller.Game.Toolbox.InventoryWindow;
using Planet.Controller.Game.Toolbox.SignWindow;
using Planet.Model.Inventory;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View;
using Planet.View.Game.Toolbox;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public abstract class ToolboxController : IToolboxController
    {
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IToolboxView _view;

        /// <summary>
        /// While set, ShowInventory returns without doing anything.
        /// </summary>
        private bool _inventoryShowIsBlocked;
        /// <summary>
        /// Set by the first hotbar Ready; after that, Ready signals only re-raise this class's
        /// Ready.
        /// </summary>
        private bool _isReady;
        private LazyInject<ISignWindowController> _signWindowController;
        
        protected IHotbarController HotbarController;
        protected IInventoryWindowController InventoryWindowController;

        protected ToolboxController(IToolboxView view, IHotbarController hotbarController,
            IInventoryWindowController inventoryWindowController, IDelayedStartLauncher delayedStartLauncher,
            LazyInject<ISignWindowController> signWindowController)
        {
            _view = view;
            HotbarController = hotbarController;
            InventoryWindowController = inventoryWindowController;
            _delayedStartLauncher = delayedStartLauncher;

            HotbarController.ShowInventoryButtonClicked += HotbarControllerOnShowInventoryButtonClicked;
            HotbarController.ToolButtonClicked += HotbarControllerOnToolButtonClicked;
            InventoryWindowController.ToolButtonClicked += InventoryWindowControllerOnToolButtonClicked;
            InventoryWindowController.Closed += InventoryWindowControllerOnClosed;

            _signWindowController = signWindowController;
        }

        public Rect DeadArea => HotbarController.DeadArea;

        public float HotbarLocalScale
        {
            get => HotbarController.LocalScale;
            set => HotbarController.LocalScale = value;
        }

        /// <summary>
        /// Set from the first hotbar Ready, so it stays zero before then.
        /// </summary>
        public int HotbarSize { get; private set; }
        public UIWidget HotbarWidget => HotbarController.Widget;
        public bool WindowIsShowing { get; protected set; }
        public event Action Ready;
        public event Action<IToolButton, bool> InventoryToolButtonClicked;
        public event Action<bool> WindowStateChanged;
        public event Action<string> InputWindowClosed;

        /// <summary>
        /// Stops pending delayed actions and clears the events, then returns the inventory window,
        /// the hotbar and, if resolved, the sign window for the caller to release, before nulling
        /// them.
        /// </summary>
        public virtual IList<IReleasable> Release()
        {
            _delayedStartLauncher.StopAll();

            WindowStateChanged = null;
            InventoryToolButtonClicked = null;
            Ready = null;

            var controllers = new List<IReleasable> {InventoryWindowController, HotbarController};

            if (_signWindowController.HasValue)
            {
                _signWindowController.Value.Closed -= SignWindowControllerOnClosed;
                controllers.Add(_signWindowController.Value);
            }
            
            InventoryWindowController = null;
            HotbarController = null;

            _signWindowController = null;

            return controllers;
        }

        public void BlockInventoryShow(bool value)
        {
            _inventoryShowIsBlocked = value;
        }

        /// <summary>
        /// Clears WindowIsShowing directly, so WindowStateChanged is not raised here; the sign
        /// window is hidden only if it was resolved.
        /// </summary>
        public virtual void Close()
        {
            WindowIsShowing = false;
            if(_signWindowController.HasValue)
                _signWindowController.Value.Hide();
            InventoryWindowController.Hide();
            HotbarController.Close();
        }

        public void DeselectAllHotbarButtons()
        {
            HotbarController.DeselectAllButtons();
        }

        public IToolButton HotBarGetToolButtonByIndex(int index)
        {
            return HotbarController.GetToolButton(index);
        }

        public virtual void Initialize(IInventoryPlayer inventory)
        {
            HotbarController.Initialize(inventory);
        }

        public void Reset()
        {
            HotbarController.Reset();
        }

        public void SetBlockNameText(string value)
        {
            HotbarController.SetBlockNameText(value);
        }

        public void SetColor(Color hudColor)
        {
            HotbarController.SetColor(hudColor);
        }

        public void SetHotbarAnchor(AnchorAdvanced anchor, Transform blockNameLabelParent)
        {
            HotbarController.SetAnchor(anchor, blockNameLabelParent);
            // Subscribes to the hotbar's Ready so HotbarControllerOnReady can finish setup after
            // the anchor is applied; SetOffset does the same.
            HotbarController.Ready += HotbarControllerOnReady;
        }

        public void SetLeftHandMode(bool isLeftHandedMode)
        {
            HotbarController.SetLeftHandMode(isLeftHandedMode);
        }

        public void SetOffset(int offset)
        {
            HotbarController.SetOffset(offset);
            HotbarController.Ready += HotbarControllerOnReady;
        }

        /// <summary>
        /// The view is scaled by the inverse, for example a scale of 2 sets 0.5 and a scale of 0.5
        /// sets 2.
        /// </summary>
        public void SetScale(float scale)
        {
            _view.SetLocalScale(1 / scale);
        }

        public void Show()
        {
            HotbarController.ShowView();
        }

        /// <summary>
        /// Works as a toggle. When blocked it does nothing; if the inventory window is shown it is
        /// closed; if another toolbox window is showing, the state is reported as off, which
        /// subclasses use to hide their windows; otherwise the inventory is shown and the state is
        /// reported as on.
        /// </summary>
        public void ShowInventory()
        {
            if (_inventoryShowIsBlocked)
                return;

            if (WindowIsShowing)
            {
                if (InventoryWindowController.View.IsShown)
                {
                    InventoryWindowController.Close(false);
                    return;
                }
                
                OnToolboxWindowStateChanged(false);
            }
            else
            {
                InventoryWindowController.ShowView();
                OnToolboxWindowStateChanged(true);
            }
        }

        /// <summary>
        /// Marks a window as showing; the first resolution of the sign window wires its Closed
        /// handler once.
        /// </summary>
        public void ShowSignWindow()
        {
            WindowIsShowing = true;

            if (!_signWindowController.HasValue)
            {
                _signWindowController.Value.Closed += SignWindowControllerOnClosed;
            }

            _signWindowController.Value.Show();
        }

        public virtual void UpdateAndSelectHotBarSlot(int slot, bool selectSlot = true)
        {
            HotbarController.UpdateAndSelectHotBarSlot(slot, selectSlot);
        }

        public void UpdateHotBar()
        {
            HotbarController.UpdateHotbar();
        }

        public void UpdateInventory()
        {
            InventoryWindowController.InitializePalette();
        }

        /// <summary>
        /// On the first signal it stores the hotbar size, unsubscribes, builds the palette and
        /// shows the inventory window, then schedules a delayed action with the argument 150 that
        /// resets, hides and raises Ready.
        /// </summary>
        private void HotbarControllerOnReady(int hotbarSize)
        {
            if (_isReady)
            {
                OnReady();
                return;
            }

            SLogger.Log(SLogger.LogComponents.GUI, () => "HotbarController.ViewOnReady");

            HotbarSize = hotbarSize;
            HotbarController.Ready -= HotbarControllerOnReady;
            _isReady = true;
            InventoryWindowController.InitializePalette();
            InventoryWindowController.ShowView(true);

            _delayedStartLauncher.PerformAction(() =>
            {
                // Release nulls this field, so a callback that fires after release does nothing.
                if (InventoryWindowController is null)
                    return;

                InventoryWindowController.ResetPosition();
                InventoryWindowController.Hide();
                OnReady();
            }, 150L, true, false);
        }

        private void HotbarControllerOnShowInventoryButtonClicked()
        {
            ShowInventory();
        }

        private void HotbarControllerOnToolButtonClicked(IToolButton toolButton)
        {
            OnToolButtonClicked(toolButton, true);
        }

        private void InventoryWindowControllerOnClosed()
        {
            OnToolboxWindowStateChanged(false);
        }

        /// <summary>
        /// Forwards the click as a non-hotbar click, pushes the button to the hotbar and shows the
        /// item name unless the stack is empty.
        /// </summary>
        private void InventoryWindowControllerOnToolButtonClicked(IToolButton toolButton)
        {
            OnToolButtonClicked(toolButton);
            HotbarController.Update(toolButton);

            if (!toolButton.ItemStack.IsEmpty)
                HotbarController.SetBlockNameText(toolButton.ItemStack.ItemName);
        }

        /// <summary>
        /// Only a window that is still showing is hidden and has its text forwarded; the state is
        /// reported as off in both cases.
        /// </summary>
        private void SignWindowControllerOnClosed(string signText)
        {
            if (WindowIsShowing)
            {
                _signWindowController.Value.Hide();
                OnInputWindowClosed(signText);
            }
            
            OnToolboxWindowStateChanged(false);
        }

        private void OnReady()
        {
            // Copied to a local so the null check and the call use the same delegate.
            var handler = Ready;

            if (handler == null)
                return;


            SLogger.Log(SLogger.LogComponents.GUI, () => "ToolboxController.OnReady");

            handler();
        }

        private void OnToolButtonClicked(IToolButton toolButton, bool hotbarClicked = false)
        {
            InventoryToolButtonClicked?.Invoke(toolButton, hotbarClicked);
        }

        /// <summary>
        /// Repeating the current state does nothing, so listeners see each change only once.
        /// </summary>
        protected virtual void OnToolboxWindowStateChanged(bool state)
        {
            if (WindowIsShowing == state)
                return;

            WindowIsShowing = state;
            WindowStateChanged?.Invoke(state);
        }
        
        private void OnInputWindowClosed(string text)
        {
            InputWindowClosed?.Invoke(text);
        }
    }
}
