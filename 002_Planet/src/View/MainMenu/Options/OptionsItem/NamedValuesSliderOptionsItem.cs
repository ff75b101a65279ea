using System;
using System.Collections.Generic;
using Planet.Tools;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Options row with a slider over a fixed list of values, each shown by its name, like
	/// "10 seconds" or "Unlimited". Changed passes the value under the thumb.
	/// </summary>
	public class NamedValuesSliderOptionsItem<T> : OptionsItem
	{
		[Specify("Slider")]
		private UISlider _slider;

		[Specify("Slider/Value")]
		private UILabel _valueLabel;

		private readonly List<string> _names = new List<string>();
		private readonly List<T> _values = new List<T>();

		private int _index = -1;

		public NamedValuesSliderOptionsItem(TestableGameObject obj) : base(obj)
		{
			EventDelegate.Add(_slider.onChange, SliderOnChange);
		}

		public event Action<T> Changed;

		/// <summary>
		/// Moves the thumb to the given value without raising Changed; a value not in the list
		/// leaves the thumb where it is.
		/// </summary>
		public void InitByValue(T value)
		{
			var index = _values.IndexOf(value);
			if (index < 0)
			{
				return;
			}

			_index = index;
			_slider.value = _values.Count > 1 ? (float) index / (_values.Count - 1) : 0f;
			_valueLabel.text = _names[index];
		}

		/// <summary>
		/// Takes the values in slider order with their names; the names follow the language, so
		/// this is called again when it changes. The thumb keeps the value it stood on.
		/// </summary>
		public void Initialize(IndexedDictionary<T, string> values)
		{
			var current = _index >= 0 && _index < _values.Count ? _values[_index] : default(T);
			var hadValue = _index >= 0 && _index < _values.Count;

			_values.Clear();
			_names.Clear();
			foreach (var pair in values)
			{
				_values.Add(pair.Key);
				_names.Add(pair.Value);
			}

			_slider.numberOfSteps = _values.Count;
			if (hadValue)
			{
				InitByValue(current);
			}
		}

		private void SliderOnChange()
		{
			if (_values.Count == 0)
			{
				return;
			}

			var index = _values.Count > 1 ? (int) Math.Round(_slider.value * (_values.Count - 1)) : 0;
			_valueLabel.text = _names[index];
			// The slider reports every drag; only a move onto another value is passed on.
			if (index == _index)
			{
				return;
			}

			_index = index;
			if (Changed != null)
			{
				Changed(_values[index]);
			}
		}
	}
}
