/*
 * Shows the armor window: a player preview wearing the equipped items, one icon button per armor
 * slot, and the inventory palette beside them. The constructor builds the icon buttons from the
 * sprite names in ArmorIcons, and clicks on non-empty icons are passed on as IconClicked.
 * Initialize stores the inventory size and skin and subscribes to Background.onChange. The first
 * background change lays out the palette, player icon and armor icons, then raises
 * InterfaceInitialized. Refresh and SetArmor send each item stack both to the preview and to the
 * matching icon slot.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Entity;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.ArmorWindow
{
	internal class ArmorWindowView : PaletteToolboxWindowView, IArmorWindowView
	{
		public event System.Action<IToolButton> IconClicked;
		public event System.Action InterfaceInitialized;
		
		[Specify("BackgroundInner/PlayerIcon/Model")]
		private GameObject _playerModel;
		[Specify("BackgroundInner/PlayerIcon", CreateIfMissing = true)]
		private ArmorPlayerIcon _playerIcon;
		[Specify("BackgroundInner/Icons", CreateIfMissing = true)]
		private ArmorIcons _armorIcons;
		
		/// <summary>
		/// Tool button indexes for the armor icons start here, so icon i gets index i + 36: the
		/// first sprite's button gets 36 and the fourth gets 39.
		/// </summary>
		private const int FirstArmorSlotIndex = 36;
		
		/// <summary>
		/// Set by Initialize and used by InitializeInterface to size the palette's slot array, so
		/// it stays 0 until Initialize runs.
		/// </summary>
		private int _maxInventorySize;

		public ArmorWindowView([Resource("Prefabs/View/Game/Toolbox/ArmorWindow", ScenePath = "UIRoot/Game/Toolbox")] TestableGameObject obj,
			IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory, IAtlasResources atlasResources, 
			IToolMeshFactory toolMeshFactory, ILocalizationService localizationService)
			: base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService)
		{
			// One button per sprite. ArmorIcons.Initialize maps array position i to (ArmorType)i,
			// so the sprite order also fixes which armor type each button stands for.
			var iconButtons = new IIconToolButton[_armorIcons.ToolButtonIconSprites.Length];
			for (int i = 0; i < _armorIcons.ToolButtonIconSprites.Length; i++)
			{
				string sprite = _armorIcons.ToolButtonIconSprites[i];
				// No parent transform is given here; ArmorIcons.Initialize reparents every button
				// under its table.
				var btn = toolButtonFactory.CreateToolButton<IIconToolButton>(null, i.ToString(), i +
                FirstArmorSlotIndex, false);
				btn.SetIconSprite(sprite);
				iconButtons[i] = btn;
			}
			_armorIcons.Initialize(iconButtons);
			_armorIcons.IconClicked += ArmorIconsOnIconClicked;

			_playerIcon.SetAtlasResources(atlasResources);
			_playerIcon.SetToolModelFactory(toolMeshFactory);
		}

		public void ClearArmorIcon(ArmorType armorType)
		{
			_playerIcon.RemoveArmor(armorType);
			_armorIcons.ClearIcon(armorType);
		}

		public void EnablePlayerRenderer(bool state)
		{
			_playerIcon.EnablePlayerRenderer(state);
		}
		
		public void HidePlayerModel()
		{
			_playerModel.SetActive(false);
		}

		/// <summary>
		/// The onChange subscription is what triggers InitializeInterface, so the palette is laid
		/// out only after this call and a later background change.
		/// </summary>
		public void Initialize(int maxInventorySize, Texture texture)
		{
			_maxInventorySize = maxInventorySize;
			UpdatePlayerSkin(texture);
			Background.onChange += BackgroundOnChange;	
		}
		
		public void Refresh(ItemStack[] armorContents, InventorySlot[] inventoryArmorContents)
		{
			// Position i of armorContents is read as ArmorType i, so the array must follow the
			// same order as the icon buttons.
			for (int i = 0; i < armorContents.Length; i++)
			{
				ItemStack itemStack = armorContents[i];
				ArmorType armorType = (ArmorType) i;
				// Id 0 clears both the preview and the icon for that position. Ids 86 and 397 are
				// worn on the head and shown in the Helmet icon, and 443 calls EquipElytra and
				// fills the ChestPlate icon, whatever position they come from. Any other id falls
				// through to the armor path below.
				switch (itemStack.Item.Id)
				{
					case 0:
						ClearArmorIcon((ArmorType) i);
						continue;
					case 86:
					case 397:
						_playerIcon.WearHeadItem(itemStack.Item, itemStack.ItemDamage);
						_armorIcons.SetArmor(itemStack, ArmorType.Helmet);
						continue;
					case 443:
						_playerIcon.EquipElytra();
                        _armorIcons.SetArmor(itemStack, ArmorType.ChestPlate);
						continue;
				}
				// A null RGB tint is passed as 0.
				_playerIcon.WearArmor(armorType, ((ItemArmor)itemStack.Item).Material.Type, itemStack.RGB ?? 0);
				_armorIcons.SetArmor(itemStack, armorType);
			}
			// The palette is refreshed once, after every armor position has been applied.
			Palette.Refresh(inventoryArmorContents);
		}

		public void SetArmor(ItemStack itemStack, int slot)
		{
			switch (itemStack.Item.Id)
			{
				case 86:
				case 397:
					_playerIcon.WearHeadItem(itemStack.Item, itemStack.ItemDamage);
					_armorIcons.SetArmor(itemStack, ArmorType.Helmet);
					break;
				case 443:
					_playerIcon.EquipElytra();
					_armorIcons.SetArmor(itemStack, ArmorType.ChestPlate);
					break;
				default:
					// Unlike Refresh, the slot here comes from the item's own ItemArmor.Type.
					// Wearing a helmet removes any head item and wearing a chest plate removes the
					// elytra, so the preview never shows both on one slot.
					var armorType = ((ItemArmor)itemStack.Item).Type;
					switch (armorType)
					{
						case ArmorType.Helmet:
							_playerIcon.RemoveHeadItem(null);
							break;
						case ArmorType.ChestPlate:
							_playerIcon.RemoveElytra();
							break;
					}
					_playerIcon.WearArmor(armorType, ((ItemArmor)itemStack.Item).Material.Type, itemStack.RGB ?? 0);
					_armorIcons.SetArmor(itemStack, armorType);	
					break;
			}
		}

		public void SetItemGameObject(ItemStack currentItem)
		{
			_playerIcon.SetWeapon(currentItem);
		}

		public void ShowPlayerModel()
		{
			_playerModel.SetActive(true);
			_playerIcon.SetAnimationState(true);
		}

		public void UpdatePlayerSkin(Texture texture)
		{
			_playerIcon.SetSkin(texture);
		}

		/// <summary>
		/// Dropping the subscribers keeps outside handlers from being called through a released
		/// view.
		/// </summary>
		public override IList<IReleasable> Release()
		{
			InterfaceInitialized = null;
			IconClicked = null;
			return base.Release();
		}

		public override void Close()
		{
			base.Close();
			// The preview is disabled while the window is closed; Show enables it again and
			// restarts its animation.
			_playerIcon.Enabled = false;
		}

		public override void Show()
		{
			base.Show();
			_playerIcon.Enabled = true;
			_playerIcon.SetAnimationState(true);
		}
		
		private void ArmorIconsOnIconClicked(IToolButton toolButton)
		{
			// Empty icons raise no IconClicked.
			if (!toolButton.ItemStack.IsEmpty)
			{
				OnIconClicked(toolButton);
			}	
		}
		protected override void UpdateLocalization()
		{
			Label.text = LangResources.Survival.Armor;
		}

		private void BackgroundOnChange()
		{
			// Assigning null runs the layout only once, and it also drops any other onChange
			// handlers.
			Background.onChange = null;
			InitializeInterface();
		}

		private void InitializeInterface()
		{
			AddToolButtonsToPalette(new InventorySlot[_maxInventorySize], false);
			
			var inner = BackgroundInner.GetVector2Scale();
			float topStripHeight = TopStrip.GetVector2WithAnchorsScale().y;
			inner.y -= topStripHeight;

			//To fit views right section
			float armorWidth = _playerIcon.Size.x + _armorIcons.Size.x + 3 * Tools.Tools.SmallMargin;
			// Example, if SmallMargin were 5: an inner area of 500x300, a 100-wide player icon and
			// 40-wide icons give armorWidth = 155 and paletteWidth = 500 - 160 = 340.
			float paletteWidth = inner.x - (armorWidth + Tools.Tools.SmallMargin);
			var paletteSize = new Vector2(paletteWidth, inner.y);
			// This is the side of a square cell that would fill the palette area for the item
			// count. For 340x300 and 36 items: sqrt(2833) ≈ 53.2. CellSize only grows here and
			// never shrinks.
			float calcCellSize = MathU.Sqrt(paletteSize.x * paletteSize.y / Palette.ItemsCount);
			
			if (calcCellSize > Palette.CellSize)
				Palette.CellSize = calcCellSize;
			
			// Continuing the example: floor(340 / 53.2) = 6 columns.
			int paletteColumns = MathU.FloorToInt(paletteSize.x / Palette.CellSize);
			
			// The player icon is left-aligned with one margin and shifted down by half the top
			// strip. The armor icons are placed just to its right.
			_playerIcon.SetLocalPosition(-inner.x * 0.5f + Tools.Tools.SmallMargin + _playerIcon.Size.x * 0.5f, -topStripHeight * 0.5f);
			
			_armorIcons.Height = (int) (inner.y - 2 * Tools.Tools.SmallMargin);
			_armorIcons.SetLocalPosition(
				_playerIcon.GetLocalPosition().x + Tools.Tools.SmallMargin + _playerIcon.Size.x * 0.5f + _armorIcons.Size.x * 0.5f, 
				- topStripHeight * 0.5f);

			// When not even one column fits, the player icon is scaled by the ratio that leaves
			// room for one cell, three margins and the scroll bar. The column count is then
			// recomputed from the reduced width.
			if (paletteColumns < 1)
			{
				float multiplicator =
					(inner.x - Palette.CellSize - 3 * Tools.Tools.SmallMargin - Palette.ScrollBarsXScale) / armorWidth;
				
				_playerIcon.SetLocalScale(_playerIcon.GetLocalScale() * multiplicator);

				armorWidth *= multiplicator;
				paletteWidth = inner.x - (armorWidth + Tools.Tools.SmallMargin);
				paletteColumns = MathU.FloorToInt(paletteWidth / Palette.CellSize);
			}
			Palette.Initialize(paletteColumns);
			
			OnInterfaceInitialized();
		}

		private void OnInterfaceInitialized()
		{
			// The delegate is copied to a local before the null check, so the same value is tested
			// and invoked.
			System.Action onInterfaceInitialized = InterfaceInitialized;
			if (onInterfaceInitialized != null) onInterfaceInitialized();
		}

		protected virtual void OnIconClicked(IToolButton toolButton)
		{
			System.Action<IToolButton> onIconClicked = IconClicked;
			if (onIconClicked != null) onIconClicked(toolButton);
		}
	}
}
