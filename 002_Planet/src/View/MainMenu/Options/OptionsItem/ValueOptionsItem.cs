using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Clickable options row that shows its current value: a check box for on/off options, a text
	/// for the others (a nickname, a masked password, a number).
	/// </summary>
	public class ValueOptionsItem : ClickableOptionsItem
	{
		[Specify("Checkbox")]
		private UISprite _checkbox;

		[Specify("Checkbox/Check")]
		private UISprite _check;

		[Specify("Value")]
		private UILabel _valueLabel;

		public ValueOptionsItem(TestableGameObject obj) : base(obj)
		{
		}

		public void SetValue(bool value)
		{
			_valueLabel.enabled = false;
			_checkbox.enabled = true;
			_check.enabled = value;
		}

		public void SetValue(string value)
		{
			_checkbox.enabled = false;
			_check.enabled = false;
			_valueLabel.enabled = true;
			_valueLabel.text = value;
		}
	}
}
