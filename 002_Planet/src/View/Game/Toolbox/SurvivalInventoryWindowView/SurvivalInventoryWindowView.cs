/*
 * Shows the survival player inventory with three side buttons (armor, craft and status effects)
 * and a highlighted inventory slot. Button clicks are mapped to SurvivalInventoryWindowButtonType
 * values and raised through ButtonClicked. The armor and status-effect buttons can be switched off
 * by disabling their colliders. _slot remembers the highlighted slot, so SelectSlot can
 * unhighlight it and BackgroundOnChange can reapply it.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.SurvivalInventoryWindowView
{
	internal class SurvivalInventoryWindowView : Planet.Game.Toolbox.InventoryWindowView.InventoryWindowView, ISurvivalInventoryWindowView
	{
		public event Action<SurvivalInventoryWindowButtonType> ButtonClicked;
		public Transform CraftButton => _craftButton.transform;

		[Specify("BackgroundInner/Buttons/ArmorButton")] private UIButtonAdv _armorButton;
		[Specify("BackgroundInner/Buttons/ArmorButton")] private BoxCollider _armorButtonCollider;
		[Specify("BackgroundInner/Buttons/CraftButton")] private UIButtonAdv _craftButton;
		[Specify("BackgroundInner/Buttons/StatusEffectButton")] private UIButtonAdv _statusEffectButton;
		[Specify("BackgroundInner/Buttons/StatusEffectButton")] private BoxCollider _statusEffectsButtonCollider;
		/// <summary>
		/// The currently highlighted palette slot; it is 0 until SelectSlot is first called.
		/// </summary>
		private int _slot;

		public SurvivalInventoryWindowView(
			[Resource("Prefabs/View/Game/Toolbox/SurvivalInventoryWindow", ScenePath = "UIRoot/Game/Toolbox")]
			TestableGameObject obj, IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory, ILocalizationService localizationService)
			: base(obj, uiRoot, hotbarView, toolButtonFactory, localizationService)
		{
			_armorButton.Clicked += ArmorButtonOnClicked;
			_craftButton.Clicked += CraftButtonOnClicked;
			_statusEffectButton.Clicked += StatusEffectButtonOnClicked;
			ChangeableInventorySlots = true;
		}

		public override IList<IReleasable> Release()
		{
			ButtonClicked = null;
			return base.Release();
		}

		public void EnableArmorButton(bool value)
		{
			// The collider is fetched from the button's object; while it is disabled, NGUI no
			// longer delivers clicks to that button.
			_armorButtonCollider.GetComponent<Collider>().enabled = value;
		}

		public void EnableStatusEffectsButton(bool value)
		{
			_statusEffectsButtonCollider.GetComponent<Collider>().enabled = value;
		}

		public void SelectSlot(int slot)
		{
			// The old highlight is cleared before the new one is set. SelectSlot(3) followed by
			// SelectSlot(5) unselects 3, selects 5 and stores 5. Selecting the same slot twice
			// clears it and then sets it again.
			Palette.SelectButton(_slot, false);
			Palette.SelectButton(slot, true);
			_slot = slot;
		}

		public void UpdateInventorySlot(ItemStack itemStack, int slot)
		{
			Palette.UpdateSlot(itemStack, slot);
		}

		private void ArmorButtonOnClicked()
		{
			OnButtonClicked(SurvivalInventoryWindowButtonType.Armor);
		}

		private void CraftButtonOnClicked()
		{
			OnButtonClicked(SurvivalInventoryWindowButtonType.Craft);
		}

		private void StatusEffectButtonOnClicked()
		{
			OnButtonClicked(SurvivalInventoryWindowButtonType.StatusEffect);
		}

		protected override void BackgroundOnChange()
		{
			base.BackgroundOnChange();
			// After the base reacts to the background change, the current slot is selected again
			// so the highlight stays on _slot.
			SelectSlot(_slot);
		}

		protected virtual void OnButtonClicked(SurvivalInventoryWindowButtonType obj)
		{
			ButtonClicked?.Invoke(obj);
		}

		protected override void UpdateLocalization()
		{
			// Button labels are set before the base localization runs.
			_armorButton.Label.text = LangResources.Survival.Armor;
			_craftButton.Label.text = LangResources.Survival.Craft;
			_statusEffectButton.Label.text = LangResources.Survival.StatusEffect;
			base.UpdateLocalization();
		}
	}
}
