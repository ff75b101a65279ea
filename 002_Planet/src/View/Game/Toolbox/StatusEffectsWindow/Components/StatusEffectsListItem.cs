/*
 * Displays one status effect as a list row. The base class handles the icon bound from the Icon
 * child, and Update then writes the effect's display name and Time text into two labels.
 */
using Planet.View.Shared.StatusEffectItem;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.StatusEffectsWindow.Components
{
	internal class StatusEffectsListItem : StatusEffectItemBase, IStatusEffectsListItem
	{
		/// <summary>
		/// Row height is taken from the background sprite.
		/// </summary>
		public override float Height => _background.height;
		[Specify("Icon")] protected override UISprite Icon { get; set; }

		[Specify] private UISprite _background;
		[Specify("StatusEffectName")] private UILabel _name;
		[Specify("StatusEffectTimer")] private UILabel _timer;

		public StatusEffectsListItem([Resource("Prefabs/View/Game/Toolbox/StatusEffect/StatusEffectsListItem")]
			TestableGameObject obj) : base(obj)
		{
		}

		public override void Update(Model.StatusEffects.StatusEffect effect)
		{
			base.Update(effect);
			_name.text = effect.DisplayName;
			_timer.text = effect.Time;
		}
	}
}
