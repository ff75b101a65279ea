using System;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Options row with a slider in whole steps, like the view distance or the field of view.
	/// </summary>
	public class SliderOptionsItem : OptionsItem
	{
		[Specify("SliderItem", CreateIfMissing = true)]
		private SliderItem _slider;

		public SliderOptionsItem(TestableGameObject obj) : base(obj)
		{
			_slider.Changed += SliderOnChanged;
		}

		/// <summary>
		/// Passes the slider position from 0 to 1.
		/// </summary>
		public event Action<float> Changed;

		public void Initialize(int steps, int minValue)
		{
			_slider.Initialize(steps, minValue);
		}

		public void SetValue(float value)
		{
			_slider.SetValue(value);
		}

		private void SliderOnChanged(float value)
		{
			if (Changed != null)
			{
				Changed(value);
			}
		}
	}
}
