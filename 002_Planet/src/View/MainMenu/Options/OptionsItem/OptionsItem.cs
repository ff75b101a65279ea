using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Row of the options window: an icon, a name and a highlight frame. Enabled shows or hides the
	/// row, so the group's table closes the gap of a hidden row.
	/// </summary>
	public abstract class OptionsItem : TestableComponent
	{
		[Specify("Highlight")]
		private UISprite _highlight;

		[Specify("Icon")]
		private UISprite _icon;

		[Specify("Name")]
		private UILabel _nameLabel;

		protected OptionsItem(TestableGameObject obj) : base(obj)
		{
			_highlight.enabled = false;
		}

		/// <summary>
		/// Frame that draws the player's eye to the row, e.g. from a tutorial hint.
		/// </summary>
		public bool Highlighted
		{
			get { return _highlight.enabled; }
			set { _highlight.enabled = value; }
		}

		public UISprite Icon
		{
			get { return _icon; }
		}

		public string Name
		{
			get { return _nameLabel.text; }
			set { _nameLabel.text = value; }
		}
	}
}
