using System;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Options row that is one button; a click is raised as Clicked while the row is active.
	/// </summary>
	public class ClickableOptionsItem : OptionsItem
	{
		[Specify]
		private UIButtonAdv _button;

		public ClickableOptionsItem(TestableGameObject obj) : base(obj)
		{
			_button.Clicked += ButtonOnClicked;
		}

		public event Action Clicked;

		/// <summary>
		/// An inactive row stays visible but greyed out and ignores clicks.
		/// </summary>
		public bool Active
		{
			get { return _button.Enabled; }
			set { _button.Enabled = value; }
		}

		private void ButtonOnClicked()
		{
			if (Clicked != null)
			{
				Clicked();
			}
		}
	}
}
