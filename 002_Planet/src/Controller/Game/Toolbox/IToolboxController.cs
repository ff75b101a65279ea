/*
 * Releasable base contract, extended here by both the creative and survival toolbox contracts.
 * Initialize takes the player's IInventoryPlayer. The hotbar is exposed through its size, its
 * widget, a read-write local scale and index access to its tool buttons. It raises
 * InputWindowClosed with a string, InventoryToolButtonClicked with a button and a bool, Ready, and
 * WindowStateChanged with a bool, and it reports WindowIsShowing and a DeadArea.
 */
using System;
using Planet.Model.Inventory;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public interface IToolboxController : IReleasable
    {
        event Action<string> InputWindowClosed;
        event Action<IToolButton, bool> InventoryToolButtonClicked;
        event Action Ready;
        event Action<bool> WindowStateChanged;
        
        Rect DeadArea { get; }
        
        float HotbarLocalScale { get; set; }
        int HotbarSize { get; }
        UIWidget HotbarWidget { get; }
        
        bool WindowIsShowing { get; }

        void BlockInventoryShow(bool value);
        void Close();
        void DeselectAllHotbarButtons();
        /// <summary>
        /// Returns the IToolButton at an int hotbar index, in the same way as
        /// IHotbarController.GetToolButton.
        /// </summary>
        IToolButton HotBarGetToolButtonByIndex(int index);
        void Initialize(IInventoryPlayer inventory);
        void Reset();
        void SetBlockNameText(string value);
        void SetColor(Color color);
        void SetHotbarAnchor(AnchorAdvanced anchor, Transform blockNameLabelParent);
        void SetLeftHandMode(bool isLeftHandedMode);
        void SetOffset(int offset);
        void SetScale(float scale);
        void Show();
        void ShowInventory();
        void ShowSignWindow();
        /// <summary>
        /// selectSlot defaults to true, as in IHotbarController.UpdateAndSelectHotBarSlot.
        /// </summary>
        void UpdateAndSelectHotBarSlot(int slot, bool selectSlot = true);
        void UpdateHotBar();
        void UpdateInventory();
        
    }
}
