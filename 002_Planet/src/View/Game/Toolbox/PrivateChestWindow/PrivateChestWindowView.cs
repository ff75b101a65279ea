/*
 * Shows a private chest as a variant of the shared chest window that keeps no tile entity of its
 * own: CreateTileEntity yields null and UpdateTileEntity does nothing. A press on a palette tool
 * button starts the icon animation locally. It is then reported outward through
 * TileEntitySlotClicked, so performing the move is left to the event's subscribers.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Toolbox.ChestWindow;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Zenjector.Module;
using Planet.Model.Entity.TileEntity;
using UnityEngine;

namespace Planet.View.Game.Toolbox.PrivateChestWindow
{
	internal class PrivateChestWindowView : ChestWindow.ChestWindowView, IPrivateChestWindowView
	{
		/// <summary>
		/// Arguments in order: the pressed stack, the button index, the count to move, whether it
		/// goes to the player inventory, and the target slot.
		/// </summary>
		public event Action<ItemStack, int, int, bool, int> TileEntitySlotClicked;

		public PrivateChestWindowView(
			[Resource("Prefabs/View/Game/Toolbox/ChestWindow", ScenePath = "UIRoot/Game/Toolbox", Name = "PrivateChestWindow")]
			Zenjector.TestableGameObject obj, IUIRootInheritor uiRoot, IHotbarView hotbarView,
			IToolButtonFactory toolButtonFactory, IPoolableFactory<IAnimatedIconContainer> animatedIconContainerFactory, ILocalizationService localizationService,
			IItemStackFactory itemStackFactory) : base(obj, uiRoot, hotbarView, toolButtonFactory, animatedIconContainerFactory, localizationService, itemStackFactory)
		{
		}

		public override System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release()
		{
			// Subscribers are dropped before the base release, so the released view holds no
			// handlers.
			TileEntitySlotClicked = null;
			return base.Release();
		}

		protected override ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory)
		{
			return null;
		}

		protected override void PaletteOnToolButtonPressed(IToolButton toolButton, float progress,
			bool toPlayerInventory)
		{
			// targetSlotIndex only drives the animated icon; the event below is raised with a
			// target slot of -1 instead.
			var targetSlotIndex = GetTargetSlotIndex(toolButton.ItemStack, toPlayerInventory);
			InitAnimatedIconContainer(toolButton, toPlayerInventory, targetSlotIndex);

			// The count scales the stack by progress, and a result of 0 is raised to 1, so every
			// press moves at least one item.
			byte count = (byte) MathU.CeilToInt(toolButton.ItemStack.StackSize * progress);
			if (count == 0) count = 1;
			OnTileEntitySlotClicked(toolButton.ItemStack, toolButton.Index, count, toPlayerInventory, 
				-1);
		}

		protected override void UpdateLocalization()
		{
			base.UpdateLocalization();
			Label.text = LangResources.Survival.PrivateChest;
		}

		protected override void UpdateTileEntity() { }

		private void OnTileEntitySlotClicked(ItemStack itemStack, int index, int count, bool toPlayerInventory, int targetSlot)
		{
			TileEntitySlotClicked?.Invoke(itemStack, index, count, toPlayerInventory, targetSlot);
		}
	}
}
