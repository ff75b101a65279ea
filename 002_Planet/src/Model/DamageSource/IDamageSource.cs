/*
 * Holds two message strings for one damage source: a general death message and a player-dead
 * message.
 */
namespace Planet.Model.DamageSource
{
	public interface IDamageSource
	{
		string DeathMessage
		{
			get;
		}
		string PlayerDeadMessage
		{
			get;
		}
	}
}
