/*
 * Keeps the armor slot icon buttons keyed by ArmorType, supplies the sprite names those buttons
 * are built with, and relays their clicks as IconClicked. Initialize must run before
 * ClearIcon(ArmorType) or SetArmor, because both look buttons up in the dictionary.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Item;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Game.Toolbox.ArmorWindow.Components
{
	public class ArmorIcons : TestableComponent
	{
		public event Action<IToolButton> IconClicked;

		[Specify]
		private UISprite _background;
		[Specify("Table")]
		private UITablePositioned _table;

		/// <summary>
		/// Filled by Initialize. Dictionary.Add throws on a duplicate key, so Initialize can run
		/// only once per instance.
		/// </summary>
		private readonly Dictionary<ArmorType, IIconToolButton> _icons = new Dictionary<ArmorType, IIconToolButton>();
		
		/// <summary>
		/// The order fixes button positions and so the ArmorType mapping: helmet, chestplate,
		/// leggings, boots.
		/// </summary>
		private readonly string[] _toolButtonIconSprites = new[]
		{
			"Survival/Armor/Armor_3_Helmet",
			"Survival/Armor/Armor_0_Chestplate", 
			"Survival/Armor/Armor_2_Leggings",
			"Survival/Armor/Armor_1_Boots",
		};
		
		/// <summary>
		/// Only the height changes; the background keeps its current width.
		/// </summary>
		public int Height
		{
			set
			{
				_background.SetVector2Scale(_background.width, value);
			}
		}
		
		public Vector2 Size => _background.GetVector2Scale();
		
		public string[] ToolButtonIconSprites => _toolButtonIconSprites;

		public ArmorIcons(TestableGameObject obj) : base(obj)
		{
		}

		private void IconOnClicked(IToolButton toolBtn)
		{
			OnIconClicked(toolBtn);
		}
		
		/// <summary>
		/// The slot is emptied and its placeholder sprite shown again; SetArmor does the reverse.
		/// </summary>
		public void ClearIcon(IIconToolButton toolButton)
		{
			toolButton.Clear();
			toolButton.ShowIcon();
		}

		public void ClearIcon(ArmorType type)
		{
			// The indexer throws KeyNotFoundException if Initialize has not added this type.
			ClearIcon(_icons[type]);
		}
		
		public void Initialize(IIconToolButton[] buttons)
		{
			for (int i = 0; i < buttons.Length; i++)
			{
				var btn = buttons[i];
				btn.Clicked += IconOnClicked;
				_icons.Add((ArmorType) i, btn);
				btn.SetParentTransform(_table.gameObject);
			}
		}

		public void SetArmor(ItemStack itemStack, ArmorType armorType)
		{
			// The button takes the stack, then its placeholder sprite is hidden so only the item
			// shows.
			_icons[armorType].Reinitialize(itemStack);
			_icons[armorType].HideIcon();
		}
		
		protected virtual void OnIconClicked(IToolButton toolButton)
		{
			Action<IToolButton> handler = IconClicked;
			if (handler != null) handler(toolButton);
		}
	}
}
