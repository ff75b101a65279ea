using Zenjector;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Clickable options row whose icon shows a state, like the open or closed lock of the
	/// parental control.
	/// </summary>
	public class StateOptionsItem : ClickableOptionsItem
	{
		public StateOptionsItem(TestableGameObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Takes the name of the sprite that shows the state.
		/// </summary>
		public void SetValue(string spriteName)
		{
			Icon.spriteName = spriteName;
		}
	}
}
