/*
 * View controller contract for the hotbar. Initialize takes the player's IInventoryPlayer, Ready
 * reports an int, and tool buttons raise click and long-press events carrying the IToolButton.
 * Buttons and workbench slots are reached by int index. UpdateAndSelectHotBarSlot works on a
 * single slot.
 */
using System;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector.Interface;
using Planet.Model.Inventory;

namespace Planet.Controller.Game.Toolbox.Hotbar
{
    public interface IHotbarController : IViewController
    {
        event Action<int> Ready;
        event Action ShowInventoryButtonClicked;
        event Action<IToolButton> ToolButtonClicked;
        event Action<IToolButton> ToolButtonLongPress;

        Rect DeadArea { get; }
        int HotbarWidth { get; }
        ITransform InventoryButton { get; }
        float LocalScale { get; set; }
        UIWidget Widget { get; }

        void DeselectAllButtons();
        void DeselectButton(IToolButton button);
        IToolButton GetToolButton(int index);
        ITransform GetWorkbenchSlotTransform(int index);
        void Initialize(IInventoryPlayer inventory);
        void Reset();
        /// <summary>
        /// Takes the anchor together with a parent Transform for the block name label, matching
        /// IToolboxController.SetHotbarAnchor.
        /// </summary>
        void SetAnchor(AnchorAdvanced anchor, Transform blockNameLabelParent);
        void SetBlockNameText(string value);
        void SetColor(Color hudColor);
        void SetLeftHandMode(bool isLeftHandMode);
        void SetOffset(int offset);
        void Update(IToolButton toolButton);
        /// <summary>
        /// selectSlot defaults to true, as in IToolboxController.UpdateAndSelectHotBarSlot.
        /// </summary>
        void UpdateAndSelectHotBarSlot(int slot, bool selectSlot = true);
        void UpdateHotbar();
    }
}
