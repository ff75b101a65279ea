/*
 * Contract for an inventory tool button. It is initialized under a parent with an inventory slot,
 * an optional alpha and scroll view, and a pressed-event flag. It can be reinitialized with a new
 * item stack, optionally with a count. It reports clicks, long presses, and presses that carry a
 * float.
 */
using System;
using Planet.Enums;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.ToolButton
{
	public interface IToolButton : IToolIcon
	{
		/// <summary>
		/// The button this one is nested in, if any.
		/// </summary>
		IToolButton Parent { get; }
		/// <summary>
		/// These lowercase gameObject and transform names match Unity Component members, so a
		/// MonoBehaviour can satisfy them directly.
		/// </summary>
		GameObject gameObject { get; }
		Transform transform { get; }
		/// <summary>
		/// Sets the selection.
		/// </summary>
		void SetSelection(bool state);

		void Set(Sprite sprite, string text, string locKey = null);
		
		/// <summary>
		/// Sets the sprite name.
		/// </summary>
		void SetType(ToolButtonType type);

		event Action<IToolButton> Clicked;
		event Action<IToolButton> LongPress;
		event Action<IToolButton, float> Pressed;
		Transform BackgroundsTransform { get; }
		int Index { get; }
		ItemStack ItemStack { get; }
		bool Selected { get; set; }

		void Blink();
		void DisableBackground();
		void Initialize(ITransform parent, string name, InventorySlot inventorySlot, float alpha = 1F, UIScrollView uiScrollView = null, bool processPressedEvent = false);
		void Reinitialize(ItemStack itemStack, byte count, float alpha = 1F);
		void Reinitialize(ItemStack itemStack);
		void ResetLongPress();
		void SetColor(Color hudColor);
		/// <summary>
		/// The count can be set either as a number or as prepared text.
		/// </summary>
		void SetCount(int value);
		void SetCount(string value);
		void SetIndex(int index);
		void Update(string name, InventorySlot inventorySlot, float alpha, bool processingPressedEvent);
	}
}
