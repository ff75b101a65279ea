/*
 * Lists status effects in two scrollable panels, positive and negative, each with its own "no
 * effects" label. Rows are held in Items, which starts empty and is not filled here. PositiveItems
 * and NegativeItems expose the two item containers as Zenjector ITransform wrappers.
 * UpdateStatusEffects pushes effect data into rows by index and toggles the empty labels, and Show
 * resets both scroll views.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.StatusEffects;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Toolbox.StatusEffectsWindow.Components;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.StatusEffectsWindow
{
	public class StatusEffectsWindowView : ToolboxWindowView, IStatusEffectsWindowView
	{
		/// <summary>
		/// The constructor leaves this list empty and Release clears it; rows come from outside
		/// this view.
		/// </summary>
		public System.Collections.Generic.List<IStatusEffectsListItem> Items { get; private set; }
		public Zenjector.Interface.ITransform NegativeItems { get; private set; }
		public float NegativePanelWidth => _negativePanel.width;
		public Zenjector.Interface.ITransform PositiveItems { get; private set; }
		public float PositivePanelWidth => _positivePanel.width;

		/// <summary>
		/// The Transform, UIPanel and UIScrollView fields for each side share one path, so a single
		/// items node serves as container, panel and scroll view.
		/// </summary>
		[Specify("BackgroundInner/List/NegativeBackgroundInner/Items")] private Transform _negativeItems;
		[Specify("BackgroundInner/List/NegativeBackgroundInner/Strip/Label")] private UILabel _negativeLabel;
		[Specify("BackgroundInner/List/NegativeBackgroundInner/NoEffectLabel")] private UILabel _negativeNoEffectLabel;
		[Specify("BackgroundInner/List/NegativeBackgroundInner/Items")] private UIPanel _negativePanel;
		[Specify("BackgroundInner/List/NegativeBackgroundInner/Items")] private UIScrollView _negativeScrollView;
		[Specify("BackgroundInner/List/PositiveBackgroundInner/Items")] private Transform _positiveItems;
		[Specify("BackgroundInner/List/PositiveBackgroundInner/Strip/Label")] private UILabel _positiveLabel;
		[Specify("BackgroundInner/List/PositiveBackgroundInner/NoEffectLabel")] private UILabel _positiveNoEffectLabel;
		[Specify("BackgroundInner/List/PositiveBackgroundInner/Items")] private UIPanel _positivePanel;
		[Specify("BackgroundInner/List/PositiveBackgroundInner/Items")] private UIScrollView _positiveScrollView;

		public StatusEffectsWindowView([Resource("Prefabs/View/Game/Toolbox/StatusEffect/StatusEffectsWindow",
				ScenePath = "UIRoot/Game/Toolbox")] TestableGameObject obj, IUIRootInheritor uiRoot,
			IHotbarView hotbarView, ILocalizationService localizationService) : base(obj, uiRoot, hotbarView,
			localizationService)
		{
			PositiveItems = new UnityTransform(_positiveItems.transform.gameObject);
			NegativeItems = new UnityTransform(_negativeItems.transform.gameObject);
			Items = new List<IStatusEffectsListItem>();
		}

		public override IList<Zenjector.Interface.IReleasable> Release()
		{
			Items.Clear();
			return base.Release();
		}

		/// <summary>
		/// Rows are paired with effects by index, so Items must hold at least list.Count rows or
		/// the indexer throws; any extra rows are left untouched.
		/// </summary>
		public void UpdateStatusEffects(List<StatusEffect> list)
		{
			// For example, two positive effects clear only isNoPositiveEffect, so the positive "no
			// effects" label hides and the negative one shows; an empty list shows both.
			var isNoPositiveEffect = true;
			var isNoNegativeEffect = true;

			for (var i = 0; i < list.Count; i++)
			{
				Items[i].Update(list[i]);

				if (list[i].Positive)
				{
					isNoPositiveEffect = false;
				}
				else
				{
					isNoNegativeEffect = false;
				}
			}

			_positiveNoEffectLabel.gameObject.SetActive(isNoPositiveEffect);
			_negativeNoEffectLabel.gameObject.SetActive(isNoNegativeEffect);

			// The localization service's label font is applied under both scroll views on every
			// update.
			_positiveScrollView.transform.ChangeLabelFont(LocalizationService.LabelFont);
			_negativeScrollView.transform.ChangeLabelFont(LocalizationService.LabelFont);
		}

		public override void Show()
		{
			base.Show();
			// Both views are reset and stopped on every Show, so a reopened window does not keep
			// an old scroll offset or momentum.
			_positiveScrollView.ResetPosition();
			_positiveScrollView.StopScroll();
			_negativeScrollView.ResetPosition();
			_negativeScrollView.StopScroll();
		}

		protected override void UpdateLocalization()
		{
			Label.text = LangResources.Survival.StatusEffect;
			_negativeLabel.text = LangResources.Survival.NegativeEffects;
			_positiveLabel.text = LangResources.Survival.PositiveEffects;
			_negativeNoEffectLabel.text = LangResources.Survival.NoEffects;
			_positiveNoEffectLabel.text = LangResources.Survival.NoEffects;
		}
	}
}
