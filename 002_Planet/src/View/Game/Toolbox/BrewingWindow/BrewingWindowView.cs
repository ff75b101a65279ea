/*
 * Shows the brewing stand window: five slot buttons (source at index 0, results at 1 to 3, fuel at
 * 4) beside the inventory palette. Each frame it animates the fire, bubble and progress arrow from
 * the brewing tile entity's state. Clicking a slot selects it and sets the description, and
 * clicking an already selected non-empty slot sends its whole stack out through
 * OnTileEntitySlotClicked. Pressing a palette button while a slot is selected sends a share of
 * that stack into the slot. Release stops the frame updates and adds the slot buttons to the list
 * of objects to release.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.BrewingWindow
{
	internal class BrewingWindowView : TileEntityWindowView, IBrewingWindowView
	{
		[Specify("BackgroundInner/RightSection")]
		private UISprite _rightSection;
		[Specify("BackgroundInner/RightSection/BrewingSlots")]
		private UISprite _brewingSlots;
		[Specify("BackgroundInner/RightSection/BrewingSlots/PipeAndFire/Bar/Progress")]
		private UISprite _fireShutter;
		[Specify("BackgroundInner/RightSection/BrewingSlots/PipeAndFire/Bubble")]
		private UISprite _bubble;
		[Specify("BackgroundInner/RightSection/BrewingSlots/PipeAndFire/Bubble/BubbleProgress")]
		private UISprite _bubbleProgressShutter;
		[Specify("BackgroundInner/RightSection/BrewingSlots/ProgressArrow/Shutter")]
		private UISprite _progressArrowShutter;
		[Specify("BackgroundInner/RightSection/Description/Label")]
		private UILabel _description;
		[Specify("BackgroundInner/RightSection/BrewingSlots/PipeAndFire/Pipe/PipeFired")]
		private UISprite _pipeFired;
		
		private const int ResultCount = 3;
		
		private readonly IToolButton[] _results = new IToolButton[ResultCount];
		/// <summary>
		/// Filled in the order source, results, fuel, so list position equals button index 0 to 4.
		/// TileEntityOnNotifyUpdateTileEntity relies on this to find a button by slot.
		/// </summary>
		private readonly List<IToolButton> _toolButtons = new List<IToolButton>();
		private readonly IUnityEventService _eventService;
		private readonly IToolButton _fuel;
		private readonly Vector2 _initialBubbleProgressShutterScale;
		private readonly Vector2 _initialFireScale;
		private readonly Vector2 _initialProgressArrowScale;
		private readonly IToolButton _source;
		private readonly IToolsService _toolsService;
		
		private float _currentBubbleProgress;
		private bool _isInitialized;
		/// <summary>
		/// -1 means no slot is selected.
		/// </summary>
		private int _selectedSlot = -1;
		
		private IBrewingTileEntity _brewingTileEntity => (IBrewingTileEntity) TileEntity;

		public BrewingWindowView(
			[Resource("Prefabs/View/Game/Toolbox/BrewingWindow", ScenePath = "UIRoot/Game/Toolbox")] TestableGameObject obj,
			IUIRootInheritor uiRoot,
			IHotbarView hotbarView,
			IToolButtonFactory toolButtonFactory,
			IToolsService toolsService,
			IUnityEventService eventService,
			ILocalizationService localizationService,
			IItemStackFactory itemStackFactory)
			: base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService, itemStackFactory)
		{
			_toolsService = toolsService;
			_eventService = eventService;
			_source = toolButtonFactory.CreateToolButton<IToolButton>(
				new UnityTransform(_brewingSlots.gameObject), 0.ToString("0000"), 0, false);
			_toolButtons.Add(_source);
			_fuel = toolButtonFactory.CreateToolButton<IToolButton>(
				new UnityTransform(_brewingSlots.gameObject), 4.ToString("0000"), 4, false);
			_source.Clicked += ToolButtonOnClicked;
			_fuel.Clicked += ToolButtonOnClicked;

			for (var i = 0; i < ResultCount; i++)
			{
				var btn = toolButtonFactory.CreateToolButton<IToolButton>(
					new UnityTransform(_brewingSlots.gameObject), (1 + i).ToString("0000"),
					1 + i, false);
				btn.Clicked += ToolButtonOnClicked;
				_results[i] = btn;
				_toolButtons.Add(btn);
			}
			_toolButtons.Add(_fuel);

			// The starting scales are stored so the shutters can later be set as fractions of
			// them.
			_initialProgressArrowScale = _progressArrowShutter.GetVector2Scale();
			_initialFireScale = _fireShutter.GetVector2Scale();
			_initialBubbleProgressShutterScale = _bubbleProgressShutter.GetVector2Scale();

			_description.text = string.Empty;
			// Removed again in Release.
			_eventService.Update += EventServiceOnUpdate;
		}

		public override IList<IReleasable> Release()
		{
			_eventService.Update -= EventServiceOnUpdate;
			IList<IReleasable> list = base.Release();
			((List<IReleasable>) list).AddRange(_toolButtons);
			return list;
		}

		protected override ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory)
		{
			return new BrewingTileEntity(itemStackFactory);
		}

		public override void Update(pBlockEntity blockEntity)
		{
			// The bubble is reset to zero width before the base applies the new block data.
			_bubbleProgressShutter.SetVector2Scale(0f, _initialBubbleProgressShutterScale.y);
			base.Update(blockEntity);
		}

		protected override void TileEntityOnNotifyUpdateTileEntity(ItemStack itemStack, int slot)
		{
			IToolButton btn = _toolButtons[slot];
			ItemStack updatedItem = itemStack;
			if (slot == _selectedSlot)
			{
				// A null stack is shown as empty, so result slots fall back to the generic result
				// label.
				UpdateDescription(updatedItem ?? ItemStack.Empty, _selectedSlot);
			}
			if (updatedItem != null)
			{
				btn.Reinitialize(updatedItem, updatedItem.StackSize);
			}
			else
			{
				btn.Clear();
			}
		}

		protected override void PaletteOnToolButtonPressed(IToolButton button, float progress)
		{
			if (_selectedSlot != -1)
			{
				// && binds tighter than ||, so the test is: the slot is empty, or it holds an
				// equal stackable item while the fuel or source slot is selected. An empty
				// selected slot accepts any pressed item.
				if (TileEntity[_selectedSlot].IsEmpty || TileEntity[_selectedSlot].IsItemEqual(button.ItemStack) &&
				    TileEntity[_selectedSlot].IsStackable && (_fuel.Selected || _source.Selected))
				{
					// Quantity is the pressed share rounded up, e.g. 64 items at progress 0.3
					// gives ceil(19.2) = 20. A zero result is raised to 1.
					byte quantity = (byte)MathU.CeilToInt(button.ItemStack.StackSize * progress);
					if (quantity == 0)
						quantity = 1;
					OnTileEntitySlotClicked(TileEntity, button.Index, quantity, false, _selectedSlot);
				}
			}
		}
		
		protected override void InitializeInterface()
		{
			AddToolButtonsToPalette(new InventorySlot[MaxInventorySize], true);

			var inner = BackgroundInner.GetVector2Scale();
			float topStripHeight = TopStrip.GetVector2WithAnchorsScale().y;
			inner.y -= topStripHeight;

			//To fit views right section
			float rightSectionWidth = _rightSection.width + 3f * Tools.Tools.SmallMargin;
			var paletteWidth = inner.x - (rightSectionWidth + Tools.Tools.SmallMargin);
			var paletteSize = new Vector2(paletteWidth, inner.y);
			float calcCellSize = MathU.Sqrt(paletteSize.x * paletteSize.y / Palette.ItemsCount);
			
			if (calcCellSize > Palette.CellSize)
				Palette.CellSize = calcCellSize;
			
			int paletteColumns = MathU.FloorToInt(paletteSize.x / Palette.CellSize);
			
			if (paletteColumns < 1)
			{
				float multiplicator =
					(inner.x - Palette.CellSize - 3 * Tools.Tools.SmallMargin - Palette.ScrollBarsXScale) / rightSectionWidth;
				
				rightSectionWidth *= multiplicator;
				paletteWidth = inner.x - (rightSectionWidth + Tools.Tools.SmallMargin);
				paletteColumns = MathU.FloorToInt(paletteWidth / Palette.CellSize);
			}
			Palette.Initialize(paletteColumns);
			Palette.ResetPosition();

			var rsV2 = _brewingSlots.GetVector2Scale();
			var buttonSizeV2 = _source.Scale;
			float buttonSize = buttonSizeV2.x;
			// Fuel goes in the top-left corner of the slot area, inset by BigMargin; the source is
			// centered.
			float x = (-rsV2.x + buttonSize) * 0.5f + Tools.Tools.BigMargin;
			float y = (rsV2.y - buttonSize) * 0.5f - Tools.Tools.BigMargin;
			_fuel.SetLocalPosition(x, y);
			_source.SetLocalPosition(0, 0);
			
			y = (-rsV2.y + buttonSize) * 0.5f + Tools.Tools.BigMargin;
			// Results sit along the bottom. counter runs -1, 0, 1, giving x = -(width -
			// SmallMargin), 0 and width - SmallMargin.
			int width = (int) (rsV2.x / 3);
			for (int i = 0, counter = -1; i < ResultCount; i++, counter++)
			{
				x = width * counter - Tools.Tools.SmallMargin * counter;
				_results[i].SetLocalPosition(x, y);
			}

			_isInitialized = true;
		}

		protected override void Clear()
		{
			_fuel.Clear();
			_source.Clear();

			foreach (IToolButton button in _results)
				button.Clear();
		}

		private void EventServiceOnUpdate()
		{
			// Nothing animates before layout, while the window is disabled, or without a brewing
			// tile entity.
			if (!_isInitialized || !Enabled || _brewingTileEntity == null)
				return;

			if (_brewingTileEntity.IsBurningActive)
			{
				if (!_pipeFired.enabled)
					_pipeFired.enabled = true;
				if (!_fireShutter.enabled)
					_fireShutter.enabled = true;

				// The fire's width follows FuelBurningProcess, e.g. 0.5 shows half the flame.
				_fireShutter.SetVector2Scale(_initialFireScale.x * _brewingTileEntity.FuelBurningProcess, _initialFireScale.y);
			}
			else
			{
				_fireShutter.SetVector2Scale(_initialFireScale);
				_pipeFired.enabled = false;
				_fireShutter.enabled = false;
				_bubbleProgressShutter.SetVector2Scale(0f, _initialBubbleProgressShutterScale.y);
			}

			if (_brewingTileEntity.BrewingProcess.IsActive)
			{
				float timePassed = _toolsService.TimeController.Ticks - _brewingTileEntity.BrewingProcess.StartProcessTime;
				float fullTime = _brewingTileEntity.BrewingProcess.FullProcessTime;
				// Progress is the remaining fraction: with a 400-tick process and 100 ticks passed
				// it is 0.75, so the arrow shrinks as brewing goes on.
				var progress = (fullTime - timePassed) / fullTime;
				_progressArrowShutter.SetVector2Scale(_initialProgressArrowScale.x, _initialProgressArrowScale.y * progress);

				_bubbleProgressShutter.SetVector2Scale(_initialBubbleProgressShutterScale.x * _currentBubbleProgress,
					_initialBubbleProgressShutterScale.y);

				// The bubble grows by 0.02 per frame and restarts at 1, a cycle of about 50
				// frames.
				_currentBubbleProgress = MathU.Clamp(_currentBubbleProgress + 0.02f, 0f, 1f);
				if (MathU.Approximately(_currentBubbleProgress, 1f))
				{
					_currentBubbleProgress = 0f;
				}
			}
			else
			{
				_progressArrowShutter.SetVector2Scale(_initialProgressArrowScale);
				_bubbleProgressShutter.SetVector2Scale(_initialBubbleProgressShutterScale);
				// This overrides the line above, so the bubble ends at zero width.
				_bubbleProgressShutter.SetVector2Scale(0f, _initialBubbleProgressShutterScale.y);
			}
		}

		public void Refresh(List<InventorySlot> fuelContents, List<InventorySlot> sourceContents,
			List<InventorySlot> resultContents)
		{
			// Only the palette list for the selected slot kind is shown. With no slot selected the
			// palette is left unchanged.
			if (_fuel.Selected)
			{
				Palette.Refresh(fuelContents);
				return;
			}
			if (_source.Selected)
			{
				Palette.Refresh(sourceContents);
				return;
			}
			foreach (IToolButton result in _results)
			{
				if (result.Selected)
				{
					Palette.Refresh(resultContents);
					return;
				}
			}
		}

		private void RemoveAllSelections()
		{
			_selectedSlot = -1;
			foreach (IToolButton btn in _toolButtons)
				btn.Selected = false;
		}

		private void ToolButtonOnClicked(IToolButton toolButton)
		{
			ItemStack itemStack = toolButton.ItemStack;
			// Clicking a selected non-empty slot moves its whole stack out with no target slot
			// (-1). The description then treats the slot as empty.
			if (!itemStack.IsEmpty && toolButton.Selected)
			{
				OnTileEntitySlotClicked(_brewingTileEntity, toolButton.Index, toolButton.ItemStack.StackSize, true, -1);
				itemStack = ItemStack.Empty;
			}
			RemoveAllSelections();
			toolButton.Selected = true;
			_selectedSlot = toolButton.Index;
			UpdateDescription(itemStack, _selectedSlot);
			OnUpdated();
		}

		private void UpdateDescription(ItemStack itemStack, int slot)
		{
			// Slot numbers match the indexes given to the buttons in the constructor.
			switch (slot)
			{
				case 0:
					_description.text = LangResources.Brewing.Ingredient;
					break;
				case 1:
				case 2:
				case 3:
					_description.text = itemStack.IsEmpty ? LangResources.Brewing.Result : itemStack.ItemName;
					break;
				case 4:
					_description.text = LangResources.Brewing.Fuel;
					break;
			}
		}
	}	
}
