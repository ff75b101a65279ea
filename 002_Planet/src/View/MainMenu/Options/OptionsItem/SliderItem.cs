using System;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Slider in whole steps with a label of the value the thumb stands on. Changed passes the
	/// slider position from 0 to 1; the shown value is the minimum plus the step number.
	/// </summary>
	public class SliderItem : TestableComponent
	{
		[Specify("Slider")]
		private UISlider _slider;

		[Specify("Slider/Value")]
		private UILabel _valueLabel;

		private int _minValue;
		private int _steps;

		public SliderItem(TestableGameObject obj) : base(obj)
		{
			EventDelegate.Add(_slider.onChange, SliderOnChange);
		}

		public event Action<float> Changed;

		/// <summary>
		/// Steps count both ends: 81 steps from 30 give the values 30 to 110.
		/// </summary>
		public void Initialize(int steps, int minValue)
		{
			_steps = steps;
			_minValue = minValue;
			_slider.numberOfSteps = steps;
			UpdateValueLabel();
		}

		public void SetValue(float value)
		{
			_slider.value = value;
			UpdateValueLabel();
		}

		private void SliderOnChange()
		{
			UpdateValueLabel();
			if (Changed != null)
			{
				Changed(_slider.value);
			}
		}

		private void UpdateValueLabel()
		{
			var step = _steps > 1 ? (int) Math.Round(_slider.value * (_steps - 1)) : 0;
			_valueLabel.text = (_minValue + step).ToString();
		}
	}
}
