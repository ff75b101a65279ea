/*
 * Survival extension of the toolbox contract. Its slot-click and close events share parameter
 * shapes with ISurvivalHUDController and with the private chest and tile entity window
 * controllers, so arguments can pass between these layers unchanged. It adds an armor-change
 * event, an inventory long-press event and the hotbar width. Its calls show or close the
 * inventory, private chest, workbench and tile entity windows and refresh the craft, status
 * effect, tile entity and armor views.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map.Item;
using Planet.Model.StatusEffects;
using Planet.Tools.Map;
using Planet.View.Shared.ToolButton;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
	public interface ISurvivalToolboxController : IToolboxController
	{
		event Action<IToolButton> ArmorChanged;
		event Action<IToolButton> InventoryToolButtonLongPressed;
		event Action<ItemStack, int, bool, int> PrivateChestSlotClicked;
		event Action<Vector2i, Vector3i, ItemStack, int, bool, int> TileEntitySlotClicked;
		event Action<Vector2i, Vector3i> TileEntityWindowControllerClosed;
		
		int HotbarWidth { get; }

		void CloseInventory();
		void EnablePlayerRendererInArmorWindow(bool state);
		void ShowPrivateChest();
		void ShowTileEntityWindow(TileEntityType tileEntityType, Vector3i position);
		void ShowWorkbenchWindow(Vector3i position3I);
		/// <summary>
		/// Takes a Vector3i block position, as ShowWorkbenchWindow does.
		/// </summary>
		void TryCloseInventoryAt(Vector3i position3I);
		
		void UpdateCraftWindow(bool enableCraftButton = false);
		void UpdateStatusEffects(List<StatusEffect> list);
		void UpdateTileEntityView(pBlockEntity blockEntity = null);
		void UpdateWeaponInArmorWindow();
	}
}
