using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// One choice out of a group, like a texture pack. The chosen row shows a mark and takes no
	/// more clicks; the others can be chosen.
	/// </summary>
	public class SelectableOptionsItem : ClickableOptionsItem
	{
		[Specify("Selection")]
		private UISprite _selection;

		public SelectableOptionsItem(TestableGameObject obj) : base(obj)
		{
		}

		/// <summary>
		/// True when the row can still be chosen, false when it is the current choice.
		/// </summary>
		public void SetValue(bool selectable)
		{
			_selection.enabled = !selectable;
			Active = selectable;
		}
	}
}
