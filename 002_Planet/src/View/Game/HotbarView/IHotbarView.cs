/*
 * Contract for the hotbar of tool buttons bound to the player inventory. Initialize returns an
 * Int32, and Ready also carries an Int32. The view reports tool button clicks and long presses and
 * inventory button clicks, and the Update overloads refresh it from the inventory.
 */
using System;
using Planet.Enums.View;
using Planet.Model.Inventory;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.HotbarView
{
   public interface IHotbarView : IView
   {
      event Action<Int32> Ready;
      event Action ShowInventoryButtonClicked;
      event Action<IToolButton> ToolButtonClicked;
      event Action<IToolButton> ToolButtonLongPress;

      Rect DeadArea { get; }
      Transform InventoryButton { get; }
      UIWidget Widget { get; }

      void CalculateSize();
      void DeselectAll();
      void DeselectButton(IToolButton button);
      IToolButton GetToolButton(Int32 index);
      ITransform GetWorkbenchSlotTransform(Int32 index);
      Int32 Initialize(IInventoryPlayer inventory);
      void Reset();
      /// <summary>
      /// Anchors the hotbar and gives the parent transform for the block name label filled by
      /// SetBlockNameText.
      /// </summary>
      void SetAnchor(AnchorAdvanced anchor, Transform blockNameLabelParent);
      void SetBlockNameText(String value);
      void SetColor(Color color);
      void SetLeftHandMode(Boolean isLeftHandMode);
      void SetOffset(Int32 offset);
      /// <summary>
      /// Refreshes with a selected tool button; the next overload selects by slot index, with
      /// selectSlot true by default, and the last takes only the inventory.
      /// </summary>
      void Update(IInventoryPlayer inventory, IToolButton selectedToolButton);
      void Update(IInventoryPlayer inventory, Int32 slot, Boolean selectSlot = true);
      void Update(IInventoryPlayer inventory);
   }
}
