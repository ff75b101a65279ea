/*
 * A mob with a settable anger flag added on top of the mob contract.
 */
namespace Planet.Model.Singleplayer.Entity
{
	public interface IPassiveMob : IMob
	{
		bool IsAngry { get; set; }
	}
}
