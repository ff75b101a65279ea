namespace Planet.View.Game.HUD.MapWindow
{
	/// <summary>
	/// An entity shown on the map window that the map can be centred on.
	/// </summary>
	public interface IMapEntityData
	{
	}
}
