using System.Collections.Generic;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.ChestWindow
{
	/// <summary>
	/// Two-sided storage window: the player's inventory in the left palette and the chest's slots
	/// in the right one. Holding a slot moves part of its stack to the other side, and an icon
	/// flies to the slot the stack will land in.
	/// </summary>
	internal class ChestWindowView : TileEntityWindowView, IChestWindowView
	{
		[Specify("BackgroundInner/ChestPalette", CreateIfMissing = true)]
		private Palette _chestPalette;

		private readonly IPoolableFactory<IAnimatedIconContainer> _animatedIconContainerFactory;

		public ChestWindowView(
			[Resource("Prefabs/View/Game/Toolbox/ChestWindow", Name = "ChestWindow", ScenePath = "UIRoot/Game/Toolbox")] TestableGameObject obj,
			IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory,
			IPoolableFactory<IAnimatedIconContainer> animatedIconContainerFactory, ILocalizationService localizationService,
			IItemStackFactory itemStackFactory)
			: base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService, itemStackFactory)
		{
			_animatedIconContainerFactory = animatedIconContainerFactory;
			_chestPalette.SetToolButtonFactory(toolButtonFactory);
			_chestPalette.ToolButtonPressed += ChestPaletteOnToolButtonPressed;
		}

		/// <summary>
		/// Number of slots on the chest's side.
		/// </summary>
		protected virtual int TileEntityInventorySize
		{
			get { return ChestTileEntity.ChestSize; }
		}

		public void Refresh(ItemStack[] inventory, TwoSidedTileEntityInventoryType paletteType)
		{
			var slots = new List<InventorySlot>(inventory.Length);
			for (var i = 0; i < inventory.Length; i++)
			{
				slots.Add(new InventorySlot(i, inventory[i]));
			}

			(paletteType == TwoSidedTileEntityInventoryType.Player ? Palette : _chestPalette).Refresh(slots);
		}

		public override IList<IReleasable> Release()
		{
			_chestPalette.ToolButtonPressed -= ChestPaletteOnToolButtonPressed;
			var list = base.Release();
			list.Add(_chestPalette);
			list.Add(_animatedIconContainerFactory);
			return list;
		}

		public override void Update(protocol.pBlockEntity blockEntity)
		{
			base.Update(blockEntity);
			UpdateTileEntity();
		}

		protected override void Clear()
		{
			_chestPalette.Refresh(new List<InventorySlot>());
		}

		protected override ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory)
		{
			return new ChestTileEntity(itemStackFactory);
		}

		/// <summary>
		/// Finds the slot a stack moved to the other side lands in: the first slot holding the same
		/// item with room left, else the first empty slot, else -1.
		/// </summary>
		protected int GetTargetSlotIndex(ItemStack itemStack, bool toPlayerInventory)
		{
			var palette = toPlayerInventory ? Palette : _chestPalette;
			var firstEmpty = -1;
			for (var i = 0; i < palette.ItemsCount; i++)
			{
				var button = palette.GetButtonBySlotIndex(i);
				var slotStack = button.ItemStack;
				if (slotStack.IsEmpty)
				{
					if (firstEmpty < 0)
					{
						firstEmpty = button.Index;
					}

					continue;
				}

				if (slotStack.IsStackable && slotStack.IsItemEqual(itemStack) && slotStack.StackSize < slotStack.MaxStackSize)
				{
					return button.Index;
				}
			}

			return firstEmpty;
		}

		/// <summary>
		/// Lets a copy of the pressed slot's icon fly to the target slot; nothing flies when the
		/// other side has no room.
		/// </summary>
		protected void InitAnimatedIconContainer(IToolButton toolButton, bool toPlayerInventory, int targetSlotIndex)
		{
			var target = FindButton(toPlayerInventory ? Palette : _chestPalette, targetSlotIndex);
			if (target == null)
			{
				return;
			}

			var container = _animatedIconContainerFactory.Create();
			container.AnimationFinished += AnimatedIconContainerOnAnimationFinished;
			container.Initialize(toolButton.Sprites, toolButton.BackgroundsTransform.position,
				target.BackgroundsTransform.position, toolButton.Index);
		}

		protected override void InitializeInterface()
		{
			AddToolButtonsToPalette(new InventorySlot[MaxInventorySize], true);
			_chestPalette.AddButtons(new InventorySlot[TileEntityInventorySize], true);

			var backgroundScale = BackgroundInner.GetVector2Scale();
			// The top strip is left out so the palettes fill the area below it.
			backgroundScale.y -= TopStrip.GetVector2WithAnchorsScale().y;
			// The two palettes share the width, with a margin on each side and one between them.
			var paletteWidth = (backgroundScale.x - 3 * Tools.Tools.SmallMargin) * 0.5f;

			Palette.Initialize(Mathf.Max(1, Mathf.FloorToInt(paletteWidth / Palette.CellSize)));
			Palette.ResetPosition();

			_chestPalette.CellSize = Palette.CellSize;
			_chestPalette.Initialize(Mathf.Max(1, Mathf.FloorToInt(paletteWidth / _chestPalette.CellSize)));
			_chestPalette.ResetPosition();

			UpdateTileEntity();
			// The player's side is filled by the controller (as the furnace window asks once laid out).
			OnUpdated();
		}

		protected override void PaletteOnToolButtonPressed(IToolButton toolButton, float progress)
		{
			PaletteOnToolButtonPressed(toolButton, progress, false);
		}

		/// <summary>
		/// Moves the pressed fraction of the stack, rounded up and at least one item, to the other
		/// side; toPlayerInventory is true for a slot of the chest.
		/// </summary>
		protected virtual void PaletteOnToolButtonPressed(IToolButton toolButton, float progress, bool toPlayerInventory)
		{
			var targetSlotIndex = GetTargetSlotIndex(toolButton.ItemStack, toPlayerInventory);
			InitAnimatedIconContainer(toolButton, toPlayerInventory, targetSlotIndex);

			var count = (byte) Mathf.CeilToInt(toolButton.ItemStack.StackSize * progress);
			if (count == 0)
			{
				count = 1;
			}

			OnTileEntitySlotClicked(TileEntity, toolButton.Index, count, toPlayerInventory, targetSlotIndex);
		}

		protected override void TileEntityOnNotifyUpdateTileEntity(ItemStack itemStack, int slot)
		{
			if (slot < _chestPalette.ItemsCount)
			{
				_chestPalette.UpdateSlot(itemStack, slot);
			}
		}

		protected override void UpdateLocalization()
		{
			Label.text = LanguageWrapper.Get(Planet.Enums.LangResources.Blocks.Chest, "Blocks");
		}

		/// <summary>
		/// Shows the chest's slots as the tile entity holds them. A window laid out before the
		/// contents have come holds no stacks yet: its slots stay as they are until they come.
		/// </summary>
		protected virtual void UpdateTileEntity()
		{
			if (TileEntity == null)
			{
				return;
			}

			for (var i = 0; i < TileEntityInventorySize && i < _chestPalette.ItemsCount && TileEntity[i] != null; i++)
			{
				_chestPalette.UpdateSlot(TileEntity[i], i);
			}
		}

		private static IToolButton FindButton(Palette palette, int slotIndex)
		{
			if (slotIndex < 0)
			{
				return null;
			}

			for (var i = 0; i < palette.ItemsCount; i++)
			{
				var button = palette.GetButtonBySlotIndex(i);
				if (button.Index == slotIndex)
				{
					return button;
				}
			}

			return null;
		}

		private void AnimatedIconContainerOnAnimationFinished(IAnimatedIconContainer container)
		{
			_animatedIconContainerFactory.Put(container);
		}

		private void ChestPaletteOnToolButtonPressed(IToolButton toolButton, float progress)
		{
			PaletteOnToolButtonPressed(toolButton, progress, true);
		}
	}
}
