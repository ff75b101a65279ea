namespace Planet.View.Shared.ToolButton
{
	/// <summary>
	/// Kind of slot a tool button stands for; IToolButton.SetType names the button's background
	/// sprite after it.
	/// </summary>
	public enum ToolButtonType
	{
		Inventory,
		Hotbar,
		Armor
	}
}
