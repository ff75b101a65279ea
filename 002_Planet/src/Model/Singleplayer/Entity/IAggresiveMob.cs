namespace Planet.Model.Singleplayer.Entity
{
	/// <summary>
	/// A hostile creature; it is removed with its chunk when peaceful rules apply.
	/// </summary>
	public interface IAggresiveMob : IMob
	{
	}
}
