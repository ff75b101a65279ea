/*
 * Builds one tile of the daily bonus list from a pooled prefab and switches it between an ordinary
 * day, the current day and the final bonus. The constructor loads the three background textures
 * once and wires the button, Initialize fills the texts and remembers the day number, and the Set
 * methods restyle the tile. A click raises Clicked with that stored day. When the tile comes back
 * from the pool it returns to the ordinary-day look, and when it goes into the pool its
 * subscribers are dropped.
 */
using System;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.DailyBonus
{
public class DailyBonusItem : RuntimeInstantiatedItem, IDailyBonusItem
	{
		public DailyBonusItem(
			[Resource("Prefabs/View/Shared/Windows/DailyBonus/DailyBonusItem")] TestableGameObject obj,
			ILocalizationService localizationService
			)
			: base(obj)
		{
            // Each background texture is loaded here once per instance; SetCurrent, SetLastBonus
            // and Reset only swap between these references.
            _final = Resources.Load<Texture2D>(FinalPath);
			_day = Resources.Load<Texture2D>(DayPath);
			_today = Resources.Load<Texture2D>(TodayPath);

			_button.Clicked += ButtonOnClicked;

			obj.Transform.Transform.ChangeLabelFont(localizationService.LabelFont);

		}
		/// <summary>
		/// Carries the day number stored by Initialize, not the coin quantity.
		/// </summary>
		public event Action<int> Clicked;

		[Specify]
		private UITexture _bgSprite;

		[Specify]
		private UIButtonAdv _button;

		[Specify("Cost")]
		private UILabel _cost;

		[Specify("CostLabel")]
		private UILabel _costLabel;

		[Specify("Label")]
		private UILabel _dayLabel;

		[Specify("Sprite")]
		private UISprite _gift;

		[Specify("TodayBg/Today")]
		private UILabel _todayLabel;

		[Specify("TodayBg")]
		private UISprite _todaySprite;
        
        public UIWidget Widget { get { return _bgSprite; } }

        /// <summary>
        /// Call this before SetCurrent or SetLastBonus, because the day stored here is what a later
        /// click reports.
        /// </summary>
        public void Initialize(ITransform parent, int quantity, int day)
		{
			Initialize(parent, quantity.ToString());
			_cost.text = quantity.ToString();
			_dayLabel.text = $"{LangResources.Messages.Day} {day}";
			_todayLabel.text = LangResources.Messages.Today;
			_costLabel.text = LangResources.Messages.Coins;
			_dayModel = day;
		}

		/// <summary>
		/// Shows the "today" badge in place of the day label and turns shading off, which also
		/// disables the button.
		/// </summary>
		public void SetCurrent()
		{
			_bgSprite.mainTexture = _today;
			_todayLabel.gameObject.SetActive(true);
			_todaySprite.gameObject.SetActive(true);
			_dayLabel.gameObject.SetActive(false);
			Shade(false);
		}

		/// <summary>
		/// Draws the final texture. It shades the tile only when the today badge is hidden, so a
		/// last day that is also the current one stays white.
		/// </summary>
		public void SetLastBonus()
		{
			_bgSprite.mainTexture = _final;
			Shade(!_todayLabel.gameObject.activeSelf);
        }

		/// <summary>
		/// With enable true the tile turns gray (80,80,80) and its button is enabled; with false it
		/// turns white and the button is disabled.
		/// </summary>
		public void Shade(bool enable)
		{
			_bgSprite.color = _gift.color = _costLabel.color = _cost.color = enable ? GrayColor : Color.white;
			_button.enabled = enable;
		}

		#region RuntimeInstantiatedItem

		public void OnGetFromPool()
		{
			Reset();
			Enabled = true;
		}

		public void OnPutToPool()
		{
			// Clearing the event here means a reused tile never reports clicks to the handlers of
			// its previous user.
			Clicked = null;
			Enabled = false;
		}

		#endregion

		#region Static Fields

		private static readonly Color GrayColor = new Color32(80, 80, 80, 255);


		private const string DayPath = "Images/DailyBonus/Day";
		private const string FinalPath = "Images/DailyBonus/Final";
		private const string TodayPath = "Images/DailyBonus/Today";
        
		private readonly Texture2D _day;
		private readonly Texture2D _final;
		private readonly Texture2D _today;

		#endregion

		private int _dayModel;

		#region Private Methods

		private void ButtonOnClicked()
		{
			if (Clicked != null)
				Clicked(_dayModel);
		}

		/// <summary>
		/// Restores the ordinary-day state: day texture, day label visible, badge hidden, shaded
		/// and clickable.
		/// </summary>
		private void Reset()
		{
			_bgSprite.mainTexture = _day;
			_todayLabel.gameObject.SetActive(false);
			_todaySprite.gameObject.SetActive(false);
			_dayLabel.gameObject.SetActive(true);
			Shade(true);
		}

		#endregion
	}
}
